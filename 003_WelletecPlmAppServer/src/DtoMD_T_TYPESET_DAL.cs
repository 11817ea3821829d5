/*
 * Declares six internal classes made only of public get/set properties tagged Column, with no
 * logic. Numeric fields differ in width between classes, for example short in GetAllTypeAttrs and
 * int in GetAllTypeLinkAttrs, so code that moves values across them must convert. Unassigned
 * properties stay at their defaults: 0, false or null.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer;

class DtoMD_GetAllTypeAttrs
{
    [Column] public int _TYPE_ID { get; set; }
    [Column] public string _TYPE_NAME { get; set; }
    /// <summary>
    /// _DOCUMENT, _IS_ABSTRACT, _SYSTEM and _OBLIGATORY are short rather than bool, so each can
    /// hold any value from -32768 to 32767, not only 0 and 1.
    /// </summary>
    [Column] public short _DOCUMENT { get; set; }
    [Column] public short _IS_ABSTRACT { get; set; }
    [Column] public int _ATTR_ID { get; set; }
    [Column] public string _ATTR_NAME { get; set; }
    [Column] public int _ATTRTYPE { get; set; }
    [Column] public short _SYSTEM { get; set; }
    [Column] public short _OBLIGATORY { get; set; }
}

class DtoMD_GetAllTypeLinkAttrs
{
    [Column] public int _PARENT_TYPE_ID { get; set; }
    [Column] public string _PARENT_TYPE_NAME { get; set; }
    [Column] public int _CHILD_TYPE_ID { get; set; }
    [Column] public string _CHILD_TYPE_NAME { get; set; }
    [Column] public int _LINKTYPE_ID { get; set; }
    [Column] public string _LINKTYPE_NAME { get; set; }
    [Column] public string _INVERSENAME { get; set; }
    [Column] public int _LINKKIND { get; set; }
    [Column] public int _ATTR_ID { get; set; }
    [Column] public string _ATTR_NAME { get; set; }
    [Column] public int _ATTRTYPE { get; set; }
    /// <summary>
    /// _SYSTEM is int here but short in GetAllTypeAttrs, so a value assigned from this class to
    /// that one needs an explicit cast.
    /// </summary>
    [Column] public int _SYSTEM { get; set; }
}

class DtoMD_GetEffs
{
    [Column] public int _EFF_ID { get; set; }
    [Column] public string _EFF_NAME { get; set; }
    [Column] public bool _CAN_REF_END_PRODUCT { get; set; }
}

class DtoMD_GetEffTypeAttributes
{
    [Column] public int _ATTR_ID { get; set; }
    [Column] public string _ATTR_NAME { get; set; }
    [Column] public int _ATTR_TYPE { get; set; }
}

/// <summary>
/// Declares the same three properties, with the same names and types, as GetEffTypeAttributes.
/// </summary>
class DtoMD_GetAllEffTypesAttributes
{
    [Column] public int _ATTR_ID { get; set; }
    [Column] public string _ATTR_NAME { get; set; }
    [Column] public int _ATTR_TYPE { get; set; }
}

/// <summary>
/// Unlike the other classes in this file, this one holds only strings and no numeric ids.
/// </summary>
class DtoMD_GetAllTypeLinkKeyAttrs
{
    [Column] public string _PARENT_TYPE_NAME { get; set; }
    [Column] public string _CHILD_TYPE_NAME { get; set; }
    [Column] public string _LINKTYPE_NAME { get; set; }
    [Column] public string _LINK_KEYATTR_NAME { get; set; }
}
