/*
 * Holds one row of link and version data: integer ids, text descriptors, quantity bounds, a
 * nullable timestamp and boolean flags, each property tagged for column mapping.
 */
using Welletec.Plm.Common.Mapping;

using System;

namespace Welletec.Plm.AppServer
{
  internal class DtoCOMM_GetLayer
  {
    [Column]
    public int _ID_PARENT { get; set; }

    [Column]
    public int _ID_VERSION { get; set; }

    [Column]
    public int _ID_LINK { get; set; }

    [Column]
    public string _TYPE { get; set; }

    [Column]
    public string _PRODUCT { get; set; }

    [Column]
    public string _ORIGINAL_PRODUCT { get; set; }

    [Column]
    public string _VERSION { get; set; }

    [Column]
    public string _STATE { get; set; }

    [Column]
    public bool _DOCUMENT { get; set; }

    [Column]
    public double _MIN_QUANTITY { get; set; }

    [Column]
    public double _MAX_QUANTITY { get; set; }

    /// <summary>
    /// _ID_MEASURE and _ID_UNIT are strings, unlike the integer _ID_ properties above.
    /// </summary>
    [Column]
    public string _ID_MEASURE { get; set; }

    [Column]
    public string _ID_UNIT { get; set; }

    /// <summary>
    /// The only nullable property here and the only one marked ColumnNullable, so it can hold null
    /// where the int, double and bool properties cannot.
    /// </summary>
    [ColumnNullable]
    public DateTime? _SVDATETIME { get; set; }

    [Column]
    public int _SV_REVISION_ID { get; set; }

    [Column]
    public string _SV_EXT { get; set; }

    [Column]
    public bool _IS_ACTIVE { get; set; }

    [Column]
    public bool _PROCESSED { get; set; }
  }
}
