/*
 * Holds three GUIDs (content, storage and service) and a size stored as a 64-bit long.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_InsUpdAltView
    {
        [Column]
        public Guid _CONTENTGUID { get; set; }
        [Column]
        public Guid _STORAGEGUID { get; set; }
        [Column]
        public Guid _SERVICEGUID { get; set; }
        [Column]
        public long _SIZE { get; set; }
    }
}
