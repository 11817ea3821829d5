/*
 * Row holder for one link entry under a link id, carrying its kind, GUID and family key, CAD key
 * and placement, and a quantity range. The class has no logic.
 */
using Welletec.Plm.Common.Mapping;
using System;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetLinkEntriesToCompareObjects
    {
        [Column()]
        public int _ID_LINK { get; set; }

        [Column()]
        public int _ID_LINKENTRY { get; set; }

        /// <summary>
        /// _KIND is a short here, whereas other row holders use int for a similar entry kind.
        /// </summary>
        [Column()]
        public short _KIND { get; set; }

        [Column()]
        public Guid _GUID { get; set; }

        [Column()]
        public Guid _FAMILY_KEY { get; set; }

        [Column()]
        public string _CAD_KEY { get; set; }

        [Column()]
        public string _CAD_PLACEMENT { get; set; }

        [Column()]
        public double _MIN_QUANTITY { get; set; }

        [Column()]
        public double _MAX_QUANTITY { get; set; }
    }

}
