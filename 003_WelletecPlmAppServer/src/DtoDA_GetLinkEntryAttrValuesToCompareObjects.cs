/*
 * Row holder for a named attribute value of one link entry, identified by link id and link-entry
 * id, with value and unit kept as strings.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetLinkEntryAttrValuesToCompareObjects
    {
        [Column()]
        public int _ID_LINK { get; set; }

        [Column()]
        public int _ID_LINKENTRY { get; set; }

        [Column()]
        public string _NAME { get; set; }

        [Column()]
        public string _VALUE { get; set; }

        [Column()]
        public string _ID_UNIT { get; set; }
    }

}
