/*
 * Holds the id, Guid and family key of a created link entry, matching DtoPROC_AddLinkEntry member
 * for member.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_CreateLinkEntries
    {
        [ColumnAttribute]
        public int _ID_LINKENTRY { get; set; }
        [ColumnAttribute]
        public Guid _GUID { get; set; }
        [ColumnAttribute]
        public Guid _FAMILY_KEY { get; set; }
    }
}
