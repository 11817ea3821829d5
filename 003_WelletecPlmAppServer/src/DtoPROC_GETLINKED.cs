/*
 * Declares six internal classes whose public get/set properties are all tagged Column, with no
 * logic or nullable types. Several classes hold the same kind of value in two forms. A lock
 * appears as an int _ID_LOCK in some classes and as an int _LOCKED in others, and a type or state
 * appears as a numeric id in some and as a string in others. Quantities are double, file sizes and
 * _CRC are long, and dates are non-nullable DateTime, so missing values fall back to 0 or
 * DateTime.MinValue.
 */
using Welletec.Plm.Common.Mapping;


namespace Welletec.Plm.AppServer;

class DtoPROC_GetAllLinksOfVersion
{
    [Column] public int _ID_LINK { get; set; }
    [Column] public int _ID_LINKTYPE { get; set; }
    [Column] public int _ID_VERSION { get; set; }
    [Column] public int _ID_TYPE { get; set; }
    [Column] public string _TYPE { get; set; }
    [Column] public string _PRODUCT { get; set; }
    [Column] public string _VERSION { get; set; }
    [Column] public int _ID_STATE { get; set; }
    /// <summary>
    /// _MIN_QUANTITY and _MAX_QUANTITY are double, so fractional amounts such as 0.5 fit. Nothing
    /// in the class checks that the minimum does not exceed the maximum.
    /// </summary>
    [Column] public double _MIN_QUANTITY { get; set; }
    [Column] public double _MAX_QUANTITY { get; set; }
    [Column] public string _MEASURE_ID { get; set; }
    [Column] public string _ID_UNIT { get; set; }
    [Column] public int _ACCESSLEVEL { get; set; }
    [Column] public int _ID_LOCK { get; set; }
    [Column] public int _USER_ID { get; set; }
    [Column] public string _USER_NAME { get; set; }
    [Column] public string _USER_FULLNAME { get; set; }
    /// <summary>
    /// _IS_MAIN_ORG and _IS_BO_LINK are int rather than bool, so they can hold any integer and read
    /// 0 when unassigned.
    /// </summary>
    [Column] public int _IS_MAIN_ORG { get; set; }
    [Column] public int _IS_BO_LINK { get; set; }
}

/// <summary>
/// Gives the type and state as strings (_TYPE, _STATE) where GetLinkedFast_Id gives numeric ids,
/// and gives a lock as _LOCKED instead of _ID_LOCK.
/// </summary>
class DtoPROC_GetLinkedFast
{
    [Column] public int _ID_LINK { get; set; }
    [Column] public int _ID_VERSION { get; set; }
    [Column] public string _TYPE { get; set; }
    [Column] public string _PRODUCT { get; set; }
    [Column] public string _VERSION { get; set; }
    [Column] public string _STATE { get; set; }
    [Column] public bool _DOCUMENT { get; set; }
    [Column] public double _MIN_QUANTITY { get; set; }
    [Column] public double _MAX_QUANTITY { get; set; }
    [Column] public int _ACCESSLEVEL { get; set; }
    [Column] public int _LOCKED { get; set; }
    [Column] public string _ID_UNIT { get; set; }
    [Column] public string _ID_MEASURE { get; set; }
    [Column] public string _GUID { get; set; }
}

class DtoPROC_GetLinkedFast_Id
{
    [Column] public int _ID_LINK { get; set; }
    [Column] public int _ID_VERSION { get; set; }
    [Column] public int _ID_TYPE { get; set; }
    [Column] public string _PRODUCT { get; set; }
    [Column] public string _VERSION { get; set; }
    [Column] public int _ID_STATE { get; set; }
    [Column] public bool _DOCUMENT { get; set; }
    [Column] public double _MIN_QUANTITY { get; set; }
    [Column] public double _MAX_QUANTITY { get; set; }
    [Column] public int _ACCESSLEVEL { get; set; }
    [Column] public int _ID_LOCK { get; set; }
    [Column] public string _ID_UNIT { get; set; }
    [Column] public string _ID_MEASURE { get; set; }
    
    /// <summary>
    /// _UNIT and _MEASURE are additional strings next to _ID_UNIT and _ID_MEASURE; the class itself
    /// keeps no link between each pair.
    /// </summary>
    [Column] public string _UNIT { get; set; }

    [Column] public string _MEASURE { get; set; }

    /// <summary>
    /// _MIN_CALC and _MAX_CALC are separate doubles from _MIN_QUANTITY and _MAX_QUANTITY; nothing
    /// here derives one pair from the other.
    /// </summary>
    [Column] public double _MIN_CALC { get; set; }
    [Column] public double _MAX_CALC { get; set; }
    [Column] public string _GUID { get; set; }
}

/// <summary>
/// Unlike the other link classes in this file, it has no _ID_LINK and no _ID_UNIT. Instead it adds
/// _ASSEMBLY and an int _USAGE.
/// </summary>
class DtoPROC_GetLinkedThrough1
{
    [Column] public int _ID_VERSION { get; set; }
    [Column] public string _TYPE { get; set; }
    [Column] public bool _DOCUMENT { get; set; }
    [Column] public string _STATE { get; set; }
    [Column] public string _PRODUCT { get; set; }
    [Column] public string _VERSION { get; set; }
    [Column] public string _ASSEMBLY { get; set; }
    [Column] public double _MIN_QUANTITY { get; set; }
    [Column] public double _MAX_QUANTITY { get; set; }
    [Column] public string _ID_MEASURE { get; set; }
    [Column] public int _USAGE { get; set; }
    [Column] public int _ACCESSLEVEL { get; set; }
    [Column] public int _LOCKED { get; set; }
}

class DtoPROC_GetLObjs
{
    [Column] public int _ID_LINK { get; set; }
    [Column] public int _ID_VERSION { get; set; }
    [Column] public int _ID_TYPE { get; set; }
    [Column] public string _PRODUCT { get; set; }
    [Column] public string _VERSION { get; set; }
    [Column] public int _ID_STATE { get; set; }
    [Column] public int _ID_LINKTYPE { get; set; }
    [Column] public double _MIN_QUANTITY { get; set; }
    [Column] public double _MAX_QUANTITY { get; set; }
    [Column] public int _ACCESSLEVEL { get; set; }
    [Column] public int _ID_LOCK { get; set; }
    /// <summary>
    /// _IS_NEW is an int, not a bool, and is the only property this class adds to the id-based link
    /// fields.
    /// </summary>
    [Column] public int _IS_NEW { get; set; }
}

class DtoPROC_GetLinkedFiles
{
    [Column] public int _ID_VERSION { get; set; }
    [Column] public int _ID_FILE { get; set; }
    [Column] public string _NAME { get; set; }
    [Column] public string _LOCALNAME { get; set; }
    [Column] public DateTime _DATEOFCREATE { get; set; }
    [Column] public bool _READONLY { get; set; }
    /// <summary>
    /// _SIZE and _CRC are long, so they can hold values beyond the int range, for example
    /// 3,000,000,000.
    /// </summary>
    [Column] public long _SIZE { get; set; }
    [Column] public long _CRC { get; set; }
    /// <summary>
    /// _DATEOFCREATE and _MODIFIED_UTC are plain DateTime values. The class does not set or check
    /// their DateTimeKind, so the UTC in the name is not enforced here.
    /// </summary>
    [Column] public DateTime _MODIFIED_UTC { get; set; }
}
