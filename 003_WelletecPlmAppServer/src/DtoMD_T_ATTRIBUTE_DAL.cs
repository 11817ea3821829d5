/*
 * Declares five internal property-bag classes whose public get/set properties carry the Column or
 * ColumnNullable attribute from the imported mapping namespace. None has methods, constructors or
 * checks, so a property never assigned keeps its type default: null for strings, 0 for numbers,
 * false for bool. Several classes reuse the same property names with different types, so copying a
 * value from one class to another may need a conversion.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer;

class DtoMD_GetAttributeList
{
    [Column] public int _ID { get; set; }
    [Column] public string _NAME { get; set; }
    /// <summary>
    /// _ATTRTYPE and _ACCESSLEVEL are byte here (0 to 255) and _SYSTEM is bool, while the later
    /// classes use int for the same names. An int such as 300 cannot be held in this byte: an
    /// unchecked cast wraps it to 44.
    /// </summary>
    [Column] public byte _ATTRTYPE { get; set; }
    [Column] public string _DEFAULT { get; set; }
    /// <summary>
    /// _LIST and _ID_NATURE are the only two properties in this class marked ColumnNullable; both
    /// are strings, so their declared type is the same as it would be under Column.
    /// </summary>
    [ColumnNullable] public string _LIST { get; set; }
    [Column] public bool _SYSTEM { get; set; }
    [Column] public int _ONLYLISTITEMS { get; set; }
    [Column] public byte _ACCESSLEVEL { get; set; }
    [ColumnNullable] public string _ID_NATURE { get; set; }
}

class DtoMD_GetAttributeList2
{
    [Column] public int _ID { get; set; }
    [Column] public string _NAME { get; set; }
    /// <summary>
    /// Same property names as GetAttributeList, but every numeric property is int, _SYSTEM
    /// included, and all of them carry the plain Column attribute.
    /// </summary>
    [Column] public int _ATTRTYPE { get; set; }
    [Column] public string _DEFAULT { get; set; }
    [Column] public string _LIST { get; set; }
    [Column] public int _ACCESSLEVEL { get; set; }
    [Column] public int _ONLYLISTITEMS { get; set; }
    [Column] public int _SYSTEM { get; set; }
    [Column] public string _ID_NATURE { get; set; }

}



class DtoMD_GetInfoAboutAttribute_1
{
    [Column] public int _ID { get; set; }
    [Column] public string _NAME { get; set; }
    [Column] public int _ATTRTYPE { get; set; }
    [Column] public string _DEFAULT { get; set; }
    [Column] public string _LIST { get; set; }
    [Column] public int _ACCESSLEVEL { get; set; }
    [Column] public int _ONLYLISTITEMS { get; set; }
    [Column] public int _SYSTEM { get; set; }
}

class DtoMD_GetInfoAboutAttribute_3
{
    [Column] public int _ID { get; set; }
    [Column] public int _TYPE_ID { get; set; }
    [Column] public string _ID_MEASURE { get; set; }
    [Column] public string _NAME { get; set; }
    /// <summary>
    /// Declared as bool?, so _DEFAULT can hold null as well as true and false.
    /// GetInfoAboutAttribute_4 declares it the same way.
    /// </summary>
    [ColumnNullable] public bool? _DEFAULT { get; set; }
}

class DtoMD_GetInfoAboutAttribute_4
{
    [Column] public int _ID { get; set; }
    [Column] public int _LINK_ID { get; set; }
    [Column] public string _ID_MEASURE { get; set; }
    [Column] public string _NAME { get; set; }
    [ColumnNullable] public bool? _DEFAULT { get; set; }
    [Column] public string _PARENT_TYPE_NAME { get; set; }
    [Column] public string _CHILD_TYPE_NAME { get; set; }
    [Column] public string _LINK_NAME { get; set; }
}
