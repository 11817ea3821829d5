/*
 * Declares plain data holders for rows returned by the named queries. Each class has only public
 * auto-properties and no logic, so other code must set and read every value. Every property
 * carries the Column attribute from the imported Mapping namespace, except the two nullable ones,
 * _DATE_END and _LEVEL, which carry ColumnNullable instead. Several classes repeat an identical
 * property set under different names; each is still a separate type, so changing one shape leaves
 * its twin unchanged. Classes written without an access modifier are internal by default, the same
 * as those marked internal.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Данные из запроса PROC_GetBOPresentation_hlp
    /// для объекта типа самописный класс
    /// </summary>
    class DtoPROC_GetBOPresentation
    {

        /// <summary>
        /// _ID is a non-nullable int, so an instance always reports a value, which reads 0 until
        /// something assigns it.
        /// </summary>
        [Column]
        public int _ID { get; set; }

        [Column]
        public long _CRC { get; set; }

        [Column]
        public string _EXT { get; set; }

        /// <summary>
        /// The bytes are held here alongside a separate _SIZE and three Guid properties; nothing in
        /// the class links them, so any agreement between _SIZE and _CONTENT.Length comes from
        /// whoever fills the object.
        /// </summary>
        [Column]
        public byte[] _CONTENT { get; set; }

        [Column]
        public long _SIZE { get; set; }

        /// <summary>
        /// The three Guid properties are non-nullable value types, unlike the nullable forms used
        /// for _DATE_END and _LEVEL further down.
        /// </summary>
        [Column]
        public System.Guid _CONTENTGUID { get; set; }

        [Column]
        public System.Guid _STORAGEGUID { get; set; }

        [Column]
        public System.Guid _SERVICEGUID { get; set; }

    }

    /// <summary>
    /// Данные из запроса PROC_GetBOPresentationById_hlp
    /// для объекта типа самописный класс
    /// </summary>
    class DtoPROC_GetBOPresentationById
    {
        /// <summary>
        /// Same property names and types as DtoPROC_GetBOPresentation, but a distinct type, so
        /// moving data between the two means copying each property.
        /// </summary>
        [Column]
        public int _ID { get; set; }
        [Column]
        public long _CRC { get; set; }
        [Column]
        public string _EXT { get; set; }
        [Column]
        public byte[] _CONTENT { get; set; }
        [Column]
        public long _SIZE { get; set; }
        [Column]
        public System.Guid _CONTENTGUID { get; set; }
        [Column]
        public System.Guid _STORAGEGUID { get; set; }
        [Column]
        public System.Guid _SERVICEGUID { get; set; }
    }

    /// <summary>
    /// Данные из запроса PROC_GetExistsBOLocations_hlp
    /// для объекта типа самописный класс
    /// </summary>
    class DtoPROC_GetExistsBOLocations
    {
        [Column]
        public string _LOCATION { get; set; }
    }

    /// <summary>
    /// Данные из запроса PROC_GetLinksAttributes_hlp
    /// для объекта типа самописный класс
    /// </summary>
    internal class DtoPROC_GetLinksAttributes
    {
        /// <summary>
        /// _ID_LINK and _ID_ATTRIBUTE are both non-nullable ints, so every instance carries both
        /// together.
        /// </summary>
        [Column]
        public int _ID_LINK { get; set; }

        [Column]
        public int _ID_ATTRIBUTE { get; set; }

        [Column]
        public string _NAME { get; set; }

        [Column]
        public string _VALUE { get; set; }

        /// <summary>
        /// _VALUE and _ORIGINAL_VALUE, like _IMAGE and _ORIGINAL_IMAGE below, are paired properties
        /// of the same type kept side by side with no code relating them.
        /// </summary>
        [Column]
        public string _ORIGINAL_VALUE { get; set; }

        [Column]
        public int _ATTRTYPE { get; set; }

        /// <summary>
        /// _ID_UNIT is a string, unlike the int identifiers elsewhere in this class.
        /// </summary>
        [Column]
        public string _ID_UNIT { get; set; }

        /// <summary>
        /// Both byte arrays are reference types and can be null independently of the text values.
        /// </summary>
        [Column]
        public byte[] _IMAGE { get; set; }

        [Column]
        public byte[] _ORIGINAL_IMAGE { get; set; }

    }

    /// <summary>
    /// Данные из запроса PROC_GetLinkAltViewInfo_hlp
    /// </summary>
    internal class DtoPROC_GetLinkAltViewInfo
    {
        /// <summary>
        /// Shares _EXT, _CRC and _MODIFIED_UTC with DtoPROC_GetLinkAltViewInfoById.
        /// </summary>
        [Column]
        public string _EXT { get; set; }

        [Column]
        public long _CRC { get; set; }

        /// <summary>
        /// Дата модификации UTC
        /// </summary>
        [Column]
        public System.DateTime _MODIFIED_UTC { get; set; }
        /// <summary>
        /// _LOCK_ID exists only in this class and not in the ById variant, so code copying between
        /// the two must handle it on its own.
        /// </summary>
        [Column]
        public int _LOCK_ID {  get; set; }
    }

    /// <summary>
    /// Данные из запроса PROC_GetLinkAltViewContent_hlp
    /// </summary>
    internal class DtoPROC_GetLinkAltViewContent
    {
        /// <summary>
        /// Holds only the bytes; the metadata lives in the separate info class above, so each needs
        /// its own instance.
        /// </summary>
        [Column]
        public byte[] _CONTENT { get; set; }
    }

    /// <summary>
    /// Данные из запроса PROC_GetLinkAltViewInfoById_hlp
    /// </summary>
    internal class DtoPROC_GetLinkAltViewInfoById
    {
        /// <summary>
        /// Identical to DtoPROC_GetLinkAltViewInfo except that _LOCK_ID is absent.
        /// </summary>
        [Column]
        public string _EXT { get; set; }

        [Column]
        public long _CRC { get; set; }

        /// <summary>
        /// Дата модификации UTC
        /// </summary>
        [Column]
        public System.DateTime _MODIFIED_UTC { get; set; }

    }

    /// <summary>
    /// Данные из запроса PROC_GetLinkAltViewContentById_hlp
    /// </summary>
    internal class DtoPROC_GetLinkAltViewContentById
    {
        /// <summary>
        /// Same single byte array shape as DtoPROC_GetLinkAltViewContent.
        /// </summary>
        [Column]
        public byte[] _CONTENT { get; set; }
    }

    /// <summary>
    /// Структура для получения информации о главном
    /// объекте, связанном с данной версией
    /// объекта через  Определенную в файле
    /// </summary>
    internal class DtoPROC_GetObjectVersionMainId
    {
        [Column]
        public int _ID_MAIN { get; set; }
    }

    /// <summary>
    /// Данные из запроса PROC_GetVersionsToCreateCopies_hlp
    /// </summary>
    internal class DtoPROC_GetVersionsToCreateCopies
    {
        /// <summary>
        /// _SOURCE_IS_DOCUMENT is the only bool here; the other properties are int or string.
        /// </summary>
        [Column]
        public int _SOURCE_ID { get; set; }

        [Column]
        public string _SOURCE_TYPE_NAME { get; set; }

        [Column]
        public bool _SOURCE_IS_DOCUMENT { get; set; }

        [Column]
        public string _SOURCE_PRODUCT { get; set; }

        [Column]
        public string _SOURCE_DOC_CODE { get; set; }

        [Column]
        public string _DEST_STATE_NAME { get; set; }
    }

    /// <summary>
    /// Данные из запроса PROC_GetVersionsToCreateVersions_hlp
    /// </summary>
    internal class DtoPROC_GetVersionsToCreateVersions
    {
        /// <summary>
        /// Shares _SOURCE_ID, _SOURCE_TYPE_NAME, _SOURCE_PRODUCT, _SOURCE_IS_DOCUMENT and
        /// _DEST_STATE_NAME with DtoPROC_GetVersionsToCreateCopies, lacks _SOURCE_DOC_CODE and adds
        /// the remaining properties below.
        /// </summary>
        [Column]
        public int _ORIGINAL_ID { get; set; }

        [Column]
        public int _SOURCE_ID { get; set; }

        [Column]
        public int _SOURCE_MAIN_ID { get; set; }

        [Column]
        public string _SOURCE_TYPE_NAME { get; set; }

        [Column]
        public string _SOURCE_PRODUCT { get; set; }

        /// <summary>
        /// _SOURCE_VERSION_NUMBER is typed as string, so comparing two values orders them as text,
        /// not as numbers.
        /// </summary>
        [Column]
        public string _SOURCE_VERSION_NUMBER { get; set; }

        [Column]
        public bool _SOURCE_IS_DOCUMENT { get; set; }

        [Column]
        public string _DEST_STATE_NAME { get; set; }

        /// <summary>
        /// _OPTION_VALUE and _MODE are plain ints; this class assigns no meaning to their values.
        /// </summary>
        [Column]
        public int _OPTION_VALUE { get; set; }

        [Column]
        public int _MODE { get; set; }
    }

    /// <summary>
    /// Данные из запроса PROC_GetAllVersionsByMainId_hlp
    /// </summary>
    internal class DtoPROC_GetAllVersionsByMainId
    {
        [Column]
        public string _VERSION { get; set; }
    }

    /// <summary>
    /// Данные из запроса PROC_InsUpdAltView_hlp
    /// </summary>
    internal class DtoPROC_InsUpdAltView
    {
        /// <summary>
        /// Carries the same three Guid properties and _SIZE as the presentation classes, without
        /// _CONTENT, _CRC or _EXT.
        /// </summary>
        [Column]
        public System.Guid _CONTENTGUID { get; set; }

        [Column]
        public System.Guid _STORAGEGUID { get; set; }

        [Column]
        public System.Guid _SERVICEGUID { get; set; }

        [Column]
        public long _SIZE { get; set; }
    }

    /// <summary>
    /// Данные из запроса PROC_GetAltViewsByContentGuid_hlp
    /// </summary>
    internal class DtoPROC_GetAltViewsByContentGuid
    {
        /// <summary>
        /// These five string properties match DtoPROC_GetAltViewsByContentId exactly.
        /// </summary>
        [Column]
        public string _TYPE_NAME { get; set; }

        [Column]
        public string _PRODUCT { get; set; }

        [Column]
        public string _VERSION { get; set; }

        /// <summary>
        /// _REVISION_NUMBER is a string, like _VERSION above it.
        /// </summary>
        [Column]
        public string _REVISION_NUMBER { get; set; }

        [Column]
        public string _EXT { get; set; }
    }

    /// <summary>
    /// Данные из запроса PROC_GetAltViewsByContentId_hlp
    /// </summary>
    internal class DtoPROC_GetAltViewsByContentId
    {
        [Column]
        public string _TYPE_NAME { get; set; }

        [Column]
        public string _PRODUCT { get; set; }

        [Column]
        public string _VERSION { get; set; }

        [Column]
        public string _REVISION_NUMBER { get; set; }

        [Column]
        public string _EXT { get; set; }
    }

    /// <summary>
    /// Данные из запроса PROC_GetCommentByGuid_hlp
    /// </summary>
    internal class DtoPROC_GetCommentByGuid
    {
        [Column]
        public int _ID_NOTE { get; set; }

        [Column]
        public string _TEXT { get; set; }
    }

    /// <summary>
    /// Данные из запроса PROC_GetFilesByNames_hlp
    /// </summary>
    internal class DtoPROC_GetFilesByNames
    {
        /// <summary>
        /// _TYPE here is a string, while DtoGetRightListOfMissingUser uses an int property of the
        /// same name.
        /// </summary>
        [Column]
        public int _ID_DOCUMENT { get; set; }

        [Column]
        public string _NAME { get; set; }

        [Column]
        public string _LOCALNAME { get; set; }

        [Column]
        public string _TYPE { get; set; }

        [Column]
        public string _PRODUCT { get; set; }

        [Column]
        public string _VERSION { get; set; }

        /// <summary>
        /// Named _ID_LOCK here but _LOCK_ID in DtoPROC_GetLinkAltViewInfo; both are ints.
        /// </summary>
        [Column]
        public int _ID_LOCK { get; set; }

        [Column]
        public int _CHANGE_CODE { get; set; }
    }

    /// <summary>
    /// Данные из запроса PROC_GetSpecInfoForVersions_hlp
    /// </summary>
    internal class DtoPROC_GetSpecInfoForVersions
    {
        /// <summary>
        /// Each instance pairs _SPEC_INFO with a non-nullable int _ERR_CODE, so both are always
        /// present.
        /// </summary>
        [Column]
        public int _ID { get; set; }

        [Column]
        public string _SPEC_INFO { get; set; }

        [Column]
        public int _ERR_CODE { get; set; }
    }

    /// <summary>
    /// Данные из запроса PROC_GetSpecInfoForLinks_hlp
    /// </summary>
    internal class DtoPROC_GetSpecInfoForLinks
    {
        /// <summary>
        /// Same three properties as DtoPROC_GetSpecInfoForVersions.
        /// </summary>
        [Column]
        public int _ID { get; set; }

        [Column]
        public string _SPEC_INFO { get; set; }

        [Column]
        public int _ERR_CODE { get; set; }
    }

    /// <summary>
    /// Данные из запроса PROC_GetSpecInfoForMainByIds_hlp
    /// </summary>
    internal class DtoPROC_GetSpecInfoForMainByIds
    {
        /// <summary>
        /// Same three properties again as the two classes above.
        /// </summary>
        [Column]
        public int _ID { get; set; }

        [Column]
        public string _SPEC_INFO { get; set; }

        [Column]
        public int _ERR_CODE { get; set; }
    }

    /// <summary>
    /// Данные из запроса PROC_GetSpecInfoForMainByTypeIdAndKeyAttr_hlp
    /// </summary>
    internal class DtoPROC_GetSpecInfoForMainByTypeIdAndKeyAttr
    {
        /// <summary>
        /// Unlike the other spec-info classes there is no _ID; this shape carries _ID_TYPE and
        /// _KEY_ATTR in its place.
        /// </summary>
        [Column]
        public string _SPEC_INFO { get; set; }

        [Column]
        public int _ERR_CODE { get; set; }


        [Column]
        public int _ID_TYPE { get; set; }


        [Column]
        public string _KEY_ATTR { get; set; }
    }

    /// <summary>
    /// Данные из запроса GetRightListOfMissingUser_hlp
    /// </summary>
    internal class DtoGetRightListOfMissingUser
    {
        [Column]
        public int _ID { get; set; }

        [Column]
        public string _NAME { get; set; }

        [Column]
        public int _TYPE { get; set; }
    }

    /// <summary>
    /// Данные из запроса GetReplacementInfo_hlp
    /// </summary>
    internal class DtoGetReplacementInfo
    {
        [Column]
        public string _MISSING_USER_NAME { get; set; }

        [Column]
        public string _ALT_USER_NAME { get; set; }

        /// <summary>
        /// _DATE_BEGIN is non-nullable, whereas _DATE_END below can hold no value.
        /// </summary>
        [Column]
        public System.DateTime _DATE_BEGIN { get; set; }

        /// <summary>
        /// Declared as DateTime? with ColumnNullable; when there is no end date, HasValue is false
        /// rather than a default date being stored.
        /// </summary>
        [ColumnNullable]
        public System.DateTime? _DATE_END { get; set; }
    }

    /// <summary>
    /// Данные из запроса GetReplRightListForNotifies_hlp
    /// </summary>
    internal class DtoGetReplRightListForNotifies
    {
        [Column]
        public int _ID { get; set; }

        [Column]
        public string _NAME { get; set; }

        [Column]
        public string _TYPE_VERSION { get; set; }

        [Column]
        public string _PRODUCT { get; set; }

        [Column]
        public string _VERSION { get; set; }

        /// <summary>
        /// _LEVEL is the only nullable int in the file; the neighbouring ints are non-nullable.
        /// </summary>
        [ColumnNullable]
        public int? _LEVEL { get; set; }

        [Column]
        public int _TYPE { get; set; }
    }

    /// <summary>
    /// Данные из запроса GetCheckOutLockedObjects_hlp
    /// </summary>
    class DtoGetCheckOutLockedObjects
    {
        [Column]
        public int _ID { get; set; }

        [Column]
        public string _PRODUCT { get; set; }

        [Column]
        public string _VERSION { get; set; }

        [Column]
        public int _TYPE_ID { get; set; }

        [Column]
        public int _STATE_ID { get; set; }

        /// <summary>
        /// _IS_DELETED is an int, not a bool, so callers test its numeric value.
        /// </summary>
        [Column]
        public int _IS_DELETED { get; set; }

    }

    /// <summary>
    /// Carries one rule's fields: its identifiers, the pattern strings, link settings and result
    /// codes, all as flat properties with no methods.
    /// </summary>
    internal class DtoPROC_GetPubSelectionRule
    {
        [Column]
        public int _TYPE { get; set; }

        [Column]
        public string _NAME { get; set; }

        [Column]
        public int _ID { get; set; }

        /// <summary>
        /// _PARENTID is a non-nullable int like _ID, unlike the nullable int used for _LEVEL above.
        /// </summary>
        [Column]
        public int _PARENTID { get; set; }

        [Column]
        public string _TYPEPATTERN { get; set; }

        [Column]
        public string _STATEPATTERN { get; set; }

        [Column]
        public string _PRODUCTPATTERN { get; set; }

        [Column]
        public string _VERSIONPATTERN { get; set; }

        [Column]
        public string _ATTRPATTERN { get; set; }

        [Column]
        public string _LINKLIST { get; set; }

        /// <summary>
        /// _DIRECTION and _RECURSIVE are plain ints rather than enums or bools.
        /// </summary>
        [Column]
        public int _DIRECTION { get; set; }

        [Column]
        public int _RECURSIVE { get; set; }

        [Column]
        public string _LINKATTRS { get; set; }

        /// <summary>
        /// The three result-code properties are non-nullable ints with no meaning assigned in this
        /// class.
        /// </summary>
        [Column]
        public int _ALLRESCODE { get; set; }

        [Column]
        public int _ADDRESID { get; set; }

        [Column]
        public int _ADDRESCODE { get; set; }
    }
}
