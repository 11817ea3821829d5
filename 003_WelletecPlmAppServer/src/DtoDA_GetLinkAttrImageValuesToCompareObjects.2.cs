using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Image attribute values per link, kept apart from text values.
    /// </summary>
    internal class DtoDA_GetLinkAttrImageValuesToCompareObjects
    {
        [Column]
        public int _ID_LINK { get; set; }

        [Column]
        public string _NAME { get; set; }

        [Column]
        public byte[] _IMAGE { get; set; }
    }
}
