/*
 * Row holder for one attribute of a link entry, with name, integer type, string value and unit,
 * and an optional image.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetObject_LinkEntryAttributes
    {
        [Column]
        public int _ID_LINKENTRY { get; set; }

        [Column]
        public string _ATTRIBUTE_NAME { get; set; }

        [Column]
        public int _ATTRIBUTE_TYPE { get; set; }

        [Column]
        public string _VALUE { get; set; }

        [Column]
        public string _ID_UNIT { get; set; }

        [Column]
        public byte[] _IMAGE { get; set; }

        /// <summary>
        /// _SKIP_BY_MARKER is a bool flag carried with each attribute row; nothing in this class
        /// acts on it.
        /// </summary>
        [Column]
        public bool _SKIP_BY_MARKER { get; set; }
    }
}
