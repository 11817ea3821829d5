/*
 * Holds one flattened row carrying a type name and document flag alongside event, slot and handler
 * fields, each with names, descriptions or indexes, all tagged for column mapping.
 */
using Welletec.Plm.Common.Mapping;

using System;

namespace Welletec.Plm.AppServer
{
  internal class DtoGetAllTypeClientEventHandlers
  {
    [Column]
    public string _TYPE_NAME { get; set; }

    /// <summary>
    /// Held as int, like the flags in the type-and-state row.
    /// </summary>
    [Column]
    public int _IS_DOCUMENT { get; set; }

    [Column]
    public string _EVENT_NAME { get; set; }

    [Column]
    public string _EVENT_DESC { get; set; }

    [Column]
    public int _EVENT_INDEX { get; set; }

    [Column]
    public string _SLOT_NAME { get; set; }

    [Column]
    public string _SLOT_DESC { get; set; }

    [Column]
    public int _SLOT_INDEX { get; set; }

    [Column]
    public int _HANDLER_ID { get; set; }

    [Column]
    public string _HANDLER_NAME { get; set; }

    [Column]
    public int _HANDLER_TYPE { get; set; }

    [Column]
    public DateTime _HANDLER_MODIFIED { get; set; }
  }
}
