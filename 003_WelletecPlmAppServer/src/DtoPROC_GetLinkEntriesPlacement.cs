/*
 * Holds a link entry id with its placement string and an integer order.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_GetLinkEntriesPlacement
    {
        [Column]
        public int _ID_LINKENTRY { get; set; }
        [Column]
        public String _CAD_PLACEMENT { get; set; }
        [Column]
        public int _ORDER { get; set; }
    }
}
