/*
 * Describes one row of a tree result set, with one mapped property per column: the link, the
 * object and its version, state, owner, lock, access level, link direction, quantity range and
 * measure and unit. The properties carry mapping attributes and no logic.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.MainSystem.Compared;

class GetDynamicTree
{
    [Column]
    public int _LINK_ID { get; set; }
    [Column]
    public int _MAIN_ID { get; set; }
    [Column]
    public string _PRODUCT { get; set; }
    [Column]
    public int _TYPE_ID { get; set; }
    [Column]
    public string _TYPE_NAME { get; set; }
    [Column]
    public bool _IS_DOCUMENT { get; set; }
    [Column]
    public int _VERSION_ID { get; set; }
    [Column]
    public int _ID_STATE { get; set; }
    [Column]
    public string _STATE_NAME { get; set; }
    [Column]
    public string _VERSION { get; set; }
    [Column]
    public DateTime _DATEOFCREATE { get; set; }
    [Column]
    public DateTime _MODIFIED { get; set; }
    /// <summary>
    /// Only the owner, lock and min/max quantity columns use ColumnNullable with nullable types, so
    /// only these can hold an absent value; the rest are non-nullable.
    /// </summary>
    [ColumnNullable]
    public int? _OWNER_ID { get; set; }
    [Column]
    public int _LINK_TYPE_ID { get; set; }
    [Column]
    public int _LINKED_VERSION_ID { get; set; }
    [ColumnNullable]
    public int? _ID_LOCK { get; set; }
    [Column]
    public int _ACCESSLEVEL { get; set; }
    [Column]
    public int _LINK_DIRECTION { get; set; }
    [ColumnNullable]
    public double? _MIN_QUANTITY { get; set; }
    [ColumnNullable]
    public double? _MAX_QUANTITY { get; set; }
    [Column]
    public string _ID_MEASURE { get; set; }
    [Column]
    public string _ID_UNIT { get; set; }
    [Column]
    public string _UNIT { get; set; }
    [Column]
    public string _MEASURE { get; set; }
    [Column]
    public string _GUID { get; set; }
    [Column]
    public bool _PASSED { get; set; }
}
