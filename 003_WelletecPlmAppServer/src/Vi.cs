/*
 * Declares more data-holder classes in the same style: public auto-properties tagged [Column],
 * with [ColumnNullable] only on the Guid? _ARCHIVE_GUID, and no methods or shared state. Several
 * classes pair an int _ID with a single string such as _NAME or _BODY. Flag-like values appear as
 * bool in some classes and as short in others, so the declared type must be checked per class
 * before comparing.
 */
using Welletec.Plm.Common.Mapping;
using System;
using Welletec.Plm.Common;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Pairs an attribute (_ATTRNAME, _ATTRID) with a measure (_IDMEASURE, _NAMEMEASURE,
    /// _CODEMEASURE) and default unit strings. _ISOVERRIDE and _DEFAULTMEASURE are bools.
    /// </summary>
    internal class DtoCVI_GetOverrideTypeAndLinkAttrMeasurement
    {
        [Column] public string _ATTRNAME { get; set; }
        [Column] public int _TYPEANDTYPEID { get; set; }
        [Column] public int _ATTRID { get; set; }
        [Column] public int _TYPESANDLINKATTRID { get; set; }
        [Column] public bool _ISOVERRIDE { get; set; }
        [Column] public int _IDMEASURE { get; set; }
        [Column] public string _NAMEMEASURE { get; set; }
        [Column] public string _CODEMEASURE { get; set; }
        [Column] public bool _DEFAULTMEASURE { get; set; }
        [Column] public string _DEFAULT_UNIT_CODE { get; set; }
        [Column] public string _DEFAULT_UNIT_NAME { get; set; }
    };

    internal class DtoCVI_GetUserListForGroup
    {
        [Column] public int _ID { get; set; }
        [Column] public string _NAME { get; set; }
        [Column] public string _FULLNAME { get; set; }

    };

    internal class DtoCVI_GetReportTemplatesInfo
    {
        [Column] public int _REPORT_TEMPLATE_ID { get; set; }
        [Column] public string _REPORT_TEMPLATE_NAME { get; set; }
        [Column] public string _FILE_NAME { get; set; }
        [Column] public string _FILE_PATH { get; set; }
        [Column] public string _REPORT_TEMPLATE_TYPE { get; set; }
        /// <summary>
        /// _ARCHIVE_GUID is a nullable System.Guid, so it can be null, unlike the other fields of
        /// this class.
        /// </summary>
        [ColumnNullable] public Guid? _ARCHIVE_GUID { get; set; }
        [Column] public string _DESCRIPTION { get; set; }
    };
    internal class DtoGetTypesEffectivityOfType
    {
        [Column] public int _ID { get; set; }
        [Column] public int _ID_EFF_TYPE { get; set; }
        [Column] public string _EFF_TYPE_NAME { get; set; }
        /// <summary>
        /// _INHERITED and the two copy flags are short, not bool, so code tests them as numbers.
        /// DtoGetTypeEffectivityOfTypeACL uses short the same way for _ACCESS, _IS_ADMIN and
        /// _INHERITED.
        /// </summary>
        [Column] public short _INHERITED { get; set; }
        [Column] public short _ON_CREATE_DO_COPY { get; set; }
        [Column] public short _ON_CREATE_COPY_DO_COPY { get; set; }

    };
    internal class DtoGetTypeEffectivityOfTypeACL
    {
        [Column] public int _ID { get; set; }
        [Column] public string _NAME { get; set; }
        [Column] public short _ACCESS { get; set; }
        [Column] public short _IS_ADMIN { get; set; }
        [Column] public short _INHERITED { get; set; }
        [Column] public int _STATE_ID { get; set; }
        [Column] public string _STATE_NAME { get; set; }

    };
    internal class DtoFDVI_GetCardTypes
    {
        [Column] public int _ID { get; set; }
        [Column] public string _NAME { get; set; }

    };
    internal class DtoGetAllViewParams
    {
        [Column] public int _ID { get; set; }
        [Column] public string _NAME { get; set; }

    };
    internal class DtoGetViewParams
    {
        [Column] public int _ID { get; set; }
        /// <summary>
        /// Pairs _ID with a string _BODY, where DtoGetAllViewParams pairs it with _NAME.
        /// </summary>
        [Column] public string _BODY { get; set; }

    };
    internal class DtoGetTypeViewParams
    {
        [Column] public int _ID { get; set; }
        [Column] public string _NAME { get; set; }
        /// <summary>
        /// _USER_ACCESS is a bool here and in DtoGetTypesViewParams, which adds an int _ID_TYPE.
        /// </summary>
        [Column] public bool _USER_ACCESS { get; set; }

    };
    internal class DtoGetViewParamsTypes
    {
        [Column] public int _ID { get; set; }
        [Column] public string _NAME { get; set; }

    };
    internal class DtoGetTypeViewParamsGroups
    {
        [Column] public int _ID { get; set; }
        [Column] public string _NAME { get; set; }
        /// <summary>
        /// _IS_ADMIN is a bool here, while DtoGetTypeEffectivityOfTypeACL declares a property of
        /// the same name as short.
        /// </summary>
        [Column] public bool _IS_ADMIN { get; set; }

    };
    internal class DtoGetTypesViewParams
    {
        [Column] public int _ID { get; set; }
        [Column] public string _NAME { get; set; }
        [Column] public bool _USER_ACCESS { get; set; }
        [Column] public int _ID_TYPE { get; set; }

    };
}
