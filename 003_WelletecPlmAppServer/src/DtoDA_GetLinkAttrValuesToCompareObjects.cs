/*
 * Row holder for a named attribute value tied to a link id, with the value and unit kept as
 * unparsed strings.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetLinkAttrValuesToCompareObjects
    {
        [Column()]
        public int _ID_LINK { get; set; }

        [Column()]
        public string _NAME { get; set; }

        [Column()]
        public string _VALUE { get; set; }

        [Column()]
        public string _ID_UNIT { get; set; }
    }

}
