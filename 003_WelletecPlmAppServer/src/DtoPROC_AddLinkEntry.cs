/*
 * Holds three required values, an integer entry id and two GUIDs, all tagged with the non-nullable
 * Column attribute.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_AddLinkEntry
    {
        [Column]
        public int _ID_LINKENTRY { get; set; }
        [Column]
        public Guid _GUID { get; set; }
        [Column]
        public Guid _FAMILY_KEY { get; set; }
    }
}
