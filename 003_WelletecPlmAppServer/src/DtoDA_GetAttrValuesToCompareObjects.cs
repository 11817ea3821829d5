/*
 * Row holder for a named attribute value tied to a version id; the value and unit are kept as
 * strings, so nothing here parses or converts them.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetAttrValuesToCompareObjects
    {
        [Column()]
        public int _ID_VERSION { get; set; }

        [Column()]
        public string _NAME { get; set; }

        [Column()]
        public string _VALUE { get; set; }

        [Column()]
        public string _ID_UNIT { get; set; }
    }

}
