/*
 * Row holder that pairs an _ABSENTRY_ID with one link-entry family key and an integer order value;
 * the class itself enforces no ordering or uniqueness.
 */
using Welletec.Plm.Common.Mapping;
using System;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetAbsEntriesPathByVersionsToCompareObjects
    {
        [Column()]
        public int _ABSENTRY_ID { get; set; }

        [Column()]
        public Guid _LINKENTRY_FAMILYKEY { get; set; }

        [Column()]
        public int _LINKENTRY_ORDER { get; set; }
    }

}
