/*
 * Row holder for a link entry as part of an object, with family key, CAD key and placement, a
 * representation key and a quantity range.
 */
using Welletec.Plm.Common.Mapping;
using System;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetObject_LinkEntries
    {
        [Column]
        public int _ID_LINK { get; set; }
        [Column]
        public int _ID_LINKENTRY { get; set; }
        [Column]
        public Guid _FAMILY_KEY { get; set; }

        [Column]
        public string _CAD_KEY { get; set; }

        [Column]
        public string _CAD_PLACEMENT { get; set; }

        [Column]
        public string _BO_REPRESENTATION_KEY { get; set; }

        /// <summary>
        /// Quantities are doubles, with no check that _MIN_QUANTITY is at most _MAX_QUANTITY.
        /// </summary>
        [Column()]
        public double _MIN_QUANTITY { get; set; }

        [Column()]
        public double _MAX_QUANTITY { get; set; }
    }
}
