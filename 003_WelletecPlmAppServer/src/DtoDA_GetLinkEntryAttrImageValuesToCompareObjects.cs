/*
 * Row holder for a named image attribute of one link entry, identified by both its link id and its
 * link-entry id.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetLinkEntryAttrImageValuesToCompareObjects
    {
        [Column()]
        public int _ID_LINK { get; set; }

        [Column()]
        public int _ID_LINKENTRY { get; set; }

        [Column()]
        public string _NAME { get; set; }

        [Column()]
        public byte[] _IMAGE { get; set; }
    }

}
