using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Text attribute values per link for comparison, keyed by link and attribute name.
    /// </summary>
    internal class DtoDA_GetLinkAttrValuesToCompareObjects
    {
        [Column]
        public int _ID_LINK { get; set; }

        [Column]
        public string _NAME { get; set; }

        [Column]
        public string _VALUE { get; set; }

        [Column]
        public string _ID_UNIT { get; set; }
    }
}
