/*
 * Holds the id, Guid and family key of one link entry, the same three members as
 * DtoPROC_CreateLinkEntries.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_AddLinkEntry
    {
        [ColumnAttribute]
        public int _ID_LINKENTRY { get; set; }
        [ColumnAttribute]
        public Guid _GUID { get; set; }
        [ColumnAttribute]
        public Guid _FAMILY_KEY { get; set; }
    }
}
