/*
 * Holds one row of check-out data as settable properties, each tagged for the shared column
 * mapping.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
  internal class DtoCOMM_GetCheckOutList
  {
    [Column]
    public int _CHECKOUTNAME { get; set; }

    /// <summary>
    /// Nullable, so a missing version id can be held as null instead of a number.
    /// </summary>
    [ColumnNullable]
    public int? _ID_VERSION { get; set; }

    [Column]
    public string _TYPE { get; set; }

    [Column]
    public string _PRODUCT { get; set; }

    [Column]
    public string _VERSION { get; set; }

    [Column]
    public DateTime _DATEOFCREATE { get; set; }

    [Column]
    public bool _IS_DYNAMIC { get; set; }
  }
}
