/*
 * Declares plain data-holder classes. Each public auto-property carries either [Column] or
 * [ColumnNullable] from Welletec.Plm.Common.Mapping, and the classes hold no methods or shared
 * state. Every property with a nullable value type (int?, double?, DateTime?) uses
 * [ColumnNullable]. That attribute also appears on one string, _LOCALNAME in
 * DtoDA_GetInfoAboutVersion_7. The same names recur across classes, such as _TYPE, _PRODUCT,
 * _VERSION, _ACCESSLEVEL and _ID_LOCK, sometimes with different types, so one class's property
 * types cannot be assumed for another. Classes written without an access modifier are internal by
 * default, like those marked internal explicitly.
 */
using Welletec.Plm.Common.Mapping;
using System;
using Welletec.Plm.Common;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Получение ID версии объекта
    /// </summary>
    internal class DtoDA_GetIdVersion
    {
        /// <summary>
        /// _ID is a non-nullable int, so it reads 0 until assigned.
        /// </summary>
        [Column] public int _ID { get; set; }
    };
    /// <summary>
    /// Получение типа, продукта и версии объекта.
    /// </summary>
    internal class DtoDA_GetTypeProductVersion
    {
        /// <summary>
        /// All three values are strings, so _VERSION is compared as text here, not parsed as a
        /// number.
        /// </summary>
        [Column] public string _TYPE { get; set; }
        [Column] public string _PRODUCT { get; set; }
        [Column] public string _VERSION { get; set; }

    };
    /// <summary>
    /// признак существования обекта
    /// </summary>
    internal class DtoDA_ExistsObject
    {
        /// <summary>
        /// _STATUS is an int rather than a bool, and the class defines no mapping from its values
        /// to meanings.
        /// </summary>
        [Column] public int _STATUS { get; set; }

    };
    /// <summary>
    /// признак открытия объекта или блокировки
    /// </summary>
    internal class DtoDA_GetAccessAndLockLevel
    {
        /// <summary>
        /// _LOCKED and _ACCESSLEVEL are plain ints. _ACCESSLEVEL has the same int type in
        /// DtoDA_GetInfoAboutVersion_15, DtoDA_GetInfoAboutVersion_20, DtoDA_GetObjectsForGroup and
        /// DtoDA_CheckUniqueName.
        /// </summary>
        [Column] public int _LOCKED { get; set; }
        [Column] public int _ACCESSLEVEL { get; set; }

    };
    /// <summary>
    /// Получение информации о файле.
    /// </summary>
    class DtoDA_GetInfoAboutVersion_7
    {
        [Column] public int _ID_FILE { get; set; }
        [Column] public string _NAME { get; set; }
        /// <summary>
        /// This is the only string property in the file marked [ColumnNullable]. The same-named
        /// property in DtoDA_GetObject_Files and DtoDA_GetInfoAboutFile uses plain [Column], so
        /// changing the attribute here does not affect those classes.
        /// </summary>
        [ColumnNullable] public string _LOCALNAME { get; set; }
        /// <summary>
        /// _SIZE and _CRC are long, like _CRC in DtoDA_GetObject_Files and DtoDA_GetInfoAboutFile.
        /// Narrowing either to int would drop values above 2,147,483,647.
        /// </summary>
        [Column] public long _SIZE { get; set; }
        [Column] public long _CRC { get; set; }
        [Column] public bool _READONLY { get; set; }
        [Column] public DateTime _DATEOFCREATE { get; set; }
        [Column] public DateTime _MODIFIED { get; set; }
        /// <summary>
        /// _MODIFIED and _MODIFIED_UTC are separate DateTime properties, and nothing here converts
        /// between them, so the property a caller reads decides which value it gets.
        /// </summary>
        [Column] public DateTime _MODIFIED_UTC { get; set; }
    };

    /// <summary>
    /// Holds a single string property and, with no modifier, is internal by default.
    /// </summary>
    class DtoDA_GetInfoAboutVersion_9_New
    {
        [Column] public string _NAME { get; set; }
    };
    /// <summary>
    /// Получение информации о блокировке.
    /// </summary>
    class DtoDA_GetInfoAboutVersion_12
    {
        [Column] public string _NAME { get; set; }
        [Column] public string _FULLNAME { get; set; }
        /// <summary>
        /// _CHECKOUTNAME is declared int, unlike the string _NAME and _FULLNAME beside it.
        /// </summary>
        [Column] public int _CHECKOUTNAME { get; set; }
        [Column] public DateTime _DATE { get; set; }
        [Column] public string _COMMENTS { get; set; }
        [Column] public int _LOCKED { get; set; }

    };
    /// <summary>
    /// Получение информации об авторе.
    /// </summary>
    class DtoDA_GetInfoAboutVersion_13
    {
        [Column] public int _ID_USER { get; set; }
        [Column] public string _NAME { get; set; }
        [Column] public string _FULLNAME { get; set; }
        /// <summary>
        /// Both dates are non-nullable DateTime, so an unset value reads as DateTime.MinValue.
        /// </summary>
        [Column] public DateTime _DATEMODIFITY { get; set; }
        [Column] public DateTime _DATEOFCREATE { get; set; }

    };
    /// <summary>
    /// Получение информации о версии объекта.
    /// </summary>
    class DtoDA_GetInfoAboutVersion_15
    {
        [Column] public int _ID_VERSION { get; set; }
        [Column] public string _TYPE { get; set; }
        [Column] public string _PRODUCT { get; set; }
        [Column] public string _VERSION { get; set; }
        [Column] public string _STATE { get; set; }
        [Column] public int _ACCESSLEVEL { get; set; }
        [Column] public int _LOCKED { get; set; }
        /// <summary>
        /// _ID_LOCK and _OWNER_ID are int? here, so null stays distinct from 0.
        /// DtoDA_GetInfoAboutVersion_20 and DtoDA_GetObjectsForGroup declare _ID_LOCK as plain int,
        /// and DtoDA_CheckUniqueName declares _OWNER_ID as plain int.
        /// </summary>
        [ColumnNullable] public int? _ID_LOCK { get; set; }
        [Column] public int _DOCUMENT { get; set; }
        [Column] public DateTime _DATEOFCREATE { get; set; }
        [Column] public DateTime _VERSION_DATE_MODIFITY { get; set; }
        [ColumnNullable] public int? _OWNER_ID { get; set; }
        /// <summary>
        /// _GUID and _OBJECT_LOCATION are strings; _GUID is not a System.Guid, unlike the Guid?
        /// _ARCHIVE_GUID in DtoCVI_GetReportTemplatesInfo.
        /// </summary>
        [Column] public string _GUID { get; set; }
        [Column] public string _OBJECT_LOCATION { get; set; }

    };
    /// <summary>
    /// Получение информации о подписи.
    /// </summary>
    class DtoDA_GetInfoAboutVersion_19
    {
        [Column] public int _SIGN_TYPE { get; set; }
        [Column] public int _SIGN_VERSION { get; set; }
        /// <summary>
        /// _SIGN is a byte array, a reference type, so two instances holding equal bytes compare
        /// equal only when their contents are compared element by element.
        /// </summary>
        [Column] public byte[] _SIGN { get; set; }
        [Column] public bool _SKIP_BY_MARKER { get; set; }

    };
    /// <summary>
    /// Получение состава и конфигурации.
    /// </summary>
    class DtoDA_GetInfoAboutVersion_20
    {
        /// <summary>
        /// Group-change, variant, link and linked-version fields sit side by side in one flat
        /// class. Nothing here groups them, so any per-group or per-variant structure must be built
        /// by the code that reads these objects.
        /// </summary>
        [Column] public int _ID_GROUPCHANGE { get; set; }
        [Column] public string _GROUPCHANGE_NAME { get; set; }
        [Column] public int _GROUPCHANGE_TYPE { get; set; }
        [Column] public bool _GROUP_IN_CURRENTCONF { get; set; }
        [Column] public int _ID_VARIANT { get; set; }
        [Column] public string _VARIANT_NAME { get; set; }
        [Column] public bool _BASIC { get; set; }
        [Column] public bool _VARIANT_IN_CURRENTCONF { get; set; }
        [Column] public int _ID_LINK { get; set; }
        [Column] public int _ID_PARENT { get; set; }
        [Column] public string _LINKTYPE { get; set; }
        [Column] public int _ID_VERSION { get; set; }
        /// <summary>
        /// This class carries _ID_TYPE and _ID_STATE as ints, where DtoDA_GetInfoAboutVersion_15
        /// carries _TYPE and _STATE as strings.
        /// </summary>
        [Column] public int _ID_TYPE { get; set; }
        [Column] public int _ID_STATE { get; set; }
        [Column] public string _PRODUCT { get; set; }
        [Column] public string _VERSION { get; set; }
        [Column] public int _ID_LOCK { get; set; }
        [Column] public int _ACCESSLEVEL { get; set; }

    };
    /// <summary>
    /// Получение списка объектов в группе.
    /// </summary>
    class DtoDA_GetObjectsForGroup
    {
        /// <summary>
        /// Matches the version fields of DtoDA_GetInfoAboutVersion_20 (_ID_VERSION, _ID_TYPE,
        /// _PRODUCT, _VERSION, _ID_STATE, _ID_LOCK, _ACCESSLEVEL) plus its _BASIC flag, without
        /// link, group or variant fields.
        /// </summary>
        [Column] public int _ID_VERSION { get; set; }
        [Column] public int _ID_TYPE { get; set; }
        [Column] public string _PRODUCT { get; set; }
        [Column] public string _VERSION { get; set; }
        [Column] public int _ID_STATE { get; set; }
        [Column] public int _ID_LOCK { get; set; }
        [Column] public int _ACCESSLEVEL { get; set; }
        [Column] public bool _BASIC { get; set; }

    };
    /// <summary>
    /// Получение групп для объекта.
    /// </summary>
    class DtoDA_GetGroupsForObject
    {
        /// <summary>
        /// These three properties have the same names and types as the group-change fields at the
        /// start of DtoDA_GetInfoAboutVersion_20.
        /// </summary>
        [Column] public int _ID_GROUPCHANGE { get; set; }
        [Column] public string _GROUPCHANGE_NAME { get; set; }
        [Column] public int _GROUPCHANGE_TYPE { get; set; }

    };
    /// <summary>
    /// Get_Object
    /// </summary>
    class DtoDA_GetObject_Properties
    {
        [Column] public string _TYPE { get; set; }
        [Column] public string _PRODUCT { get; set; }
        [Column] public string _VERSION { get; set; }
        [Column] public string _STATE { get; set; }
        /// <summary>
        /// _LASTDATE is DateTime? here and in DtoDA_GetObject_Attrs, _Files, _Links and _LinkAttrs,
        /// so code comparing these dates has to handle null.
        /// </summary>
        [ColumnNullable] public DateTime? _LASTDATE { get; set; }

    };
    class DtoDA_GetObject_Attrs
    {
        [Column] public string _NAME { get; set; }
        [Column] public int _ATTRTYPE { get; set; }
        /// <summary>
        /// _VALUE holds text and _IMAGE bytes, with the int _ATTRTYPE beside them. Nothing in this
        /// class ties an _ATTRTYPE value to which of the two is filled.
        /// </summary>
        [Column] public string _VALUE { get; set; }
        [Column] public byte[] _IMAGE { get; set; }
        [Column] public string _ID_UNIT { get; set; }
        [ColumnNullable] public DateTime? _LASTDATE { get; set; }
        [Column] public bool _SKIP_BY_MARKER { get; set; }

    };
    class DtoDA_GetObject_Files
    {
        [Column] public string _NAME { get; set; }
        [Column] public string _LOCALNAME { get; set; }
        [Column] public long _CRC { get; set; }
        [ColumnNullable] public DateTime? _LASTDATE { get; set; }

    };
    class DtoDA_GetObject_Links
    {
        [Column] public int _ID_LINK { get; set; }
        [Column] public string _LINKTYPE { get; set; }
        [Column] public string _TYPE { get; set; }
        [Column] public string _PRODUCT { get; set; }
        [Column] public string _VERSION { get; set; }
        /// <summary>
        /// Both bounds are double?, so each can be null on its own, and the class does not relate
        /// the two values.
        /// </summary>
        [ColumnNullable] public double? _MIN_QUANTITY { get; set; }
        [ColumnNullable] public double? _MAX_QUANTITY { get; set; }
        [Column] public string _ID_UNIT { get; set; }
        [Column] public string _ID_MEASURE { get; set; }
        [ColumnNullable] public DateTime? _LASTDATE { get; set; }
        [Column] public bool _SKIP_BY_MARKER { get; set; }

    };
    class DtoDA_GetObject_LinkAttrs
    {
        /// <summary>
        /// Apart from this _ID_LINK, the properties repeat those of DtoDA_GetObject_Attrs exactly,
        /// and DtoDA_GetObject_Links has an int _ID_LINK of the same name.
        /// </summary>
        [Column] public int _ID_LINK { get; set; }
        [Column] public string _NAME { get; set; }
        [Column] public int _ATTRTYPE { get; set; }
        [Column] public string _VALUE { get; set; }
        [Column] public byte[] _IMAGE { get; set; }
        [Column] public string _ID_UNIT { get; set; }
        [ColumnNullable] public DateTime? _LASTDATE { get; set; }
        [Column] public bool _SKIP_BY_MARKER { get; set; }

    };
    /// <summary>
    /// Check_Unique_Name
    /// </summary>
    class DtoDA_CheckUniqueName
    {
        /// <summary>
        /// The lock and owner ids here (_LOCKID, _OWNER_ID, _DELLOCKID) are plain ints, so they
        /// read 0 when unset.
        /// </summary>
        [Column] public int _ID_VERSION { get; set; }
        [Column] public int _ID_TYPE { get; set; }
        [Column] public string _TYPE { get; set; }
        [Column] public string _PRODUCT { get; set; }
        [Column] public string _VERSION { get; set; }
        [Column] public string _STATE { get; set; }
        [Column] public int _ID_MAIN { get; set; }
        [Column] public DateTime _DATEOFCREATE { get; set; }
        [Column] public int _LOCKID { get; set; }
        [Column] public string _USERNAME { get; set; }
        [Column] public int _ACCESSLEVEL { get; set; }
        [Column] public DateTime _VERSION_DATE_MODIFITY { get; set; }
        [Column] public int _OWNER_ID { get; set; }
        [Column] public int _DELLOCKID { get; set; }
    };
    class DtoDA_GetInfoAboutLink_1
    {
        [Column] public int _ID { get; set; }
        [Column] public string _NAME { get; set; }
        /// <summary>
        /// Both quantity bounds are double? and may be null independently.
        /// </summary>
        [ColumnNullable] public double? _MIN_QUANTITY { get; set; }
        [ColumnNullable] public double? _MAX_QUANTITY { get; set; }
        /// <summary>
        /// _ID_MEASURE and _ID_UNIT are string ids paired here with the strings _MEASURE and _UNIT.
        /// DtoDA_GetObject_Links carries only the two ids.
        /// </summary>
        [Column] public string _ID_MEASURE { get; set; }
        [Column] public string _MEASURE { get; set; }
        [Column] public string _ID_UNIT { get; set; }
        [Column] public string _UNIT { get; set; }
        /// <summary>
        /// _LINK_ORDER is int? in both DtoDA_GetInfoAboutLink_1 and DtoDA_GetInfoAboutLink_2, so
        /// sorting by it must decide where null values go.
        /// </summary>
        [ColumnNullable] public int? _LINK_ORDER { get; set; }

    };
    class DtoDA_GetInfoAboutLink_2
    {
        /// <summary>
        /// Names both ends of one link: the parent id with its _TYPE/_PRODUCT/_VERSION strings, the
        /// child id with the same three, and the link's _NAME.
        /// </summary>
        [Column] public int _ID_LINK { get; set; }
        [Column] public int _ID_PARENT { get; set; }
        [Column] public string _PARENT_TYPE { get; set; }
        [Column] public string _PARENT_PRODUCT { get; set; }
        [Column] public string _PARENT_VERSION { get; set; }
        [Column] public int _ID_CHILD { get; set; }
        [Column] public string _CHILD_TYPE { get; set; }
        [Column] public string _CHILD_PRODUCT { get; set; }
        [Column] public string _CHILD_VERSION { get; set; }
        [Column] public string _NAME { get; set; }
        [ColumnNullable] public int? _LINK_ORDER { get; set; }
    };
    class DtoDA_GetInfoAboutFile
    {
        /// <summary>
        /// Combines version identification (_ID_VERSION, _TYPE, _PRODUCT, _VERSION) with the file
        /// fields of DtoDA_GetInfoAboutVersion_7. It leaves out _READONLY and adds _CHANGE_VERSION
        /// as a long.
        /// </summary>
        [Column] public int _ID_VERSION { get; set; }
        [Column] public string _TYPE { get; set; }
        [Column] public string _PRODUCT { get; set; }
        [Column] public string _VERSION { get; set; }
        [Column] public int _ID_FILE { get; set; }
        [Column] public string _NAME { get; set; }        
        [Column] public string _LOCALNAME { get; set; }        
        [Column] public DateTime _DATEOFCREATE { get; set; }
        [Column] public long _SIZE { get; set; }
        [Column] public long _CRC { get; set; }
        [Column] public DateTime _MODIFIED { get; set; }
        [Column] public DateTime _MODIFIED_UTC { get; set; }
        [Column] public long _CHANGE_VERSION { get; set; }
    };
    class DtoDA_GetSignsForFile
    {
        /// <summary>
        /// Same three sign properties as DtoDA_GetInfoAboutVersion_19, without its _SKIP_BY_MARKER
        /// flag.
        /// </summary>
        [Column] public int _SIGN_TYPE { get; set; }
        [Column] public int _SIGN_VERSION { get; set; }
        [Column] public byte[] _SIGN { get; set; }
    };
}
