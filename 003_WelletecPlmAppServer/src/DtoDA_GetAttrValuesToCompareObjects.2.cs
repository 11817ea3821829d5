/*
 * Ties a name, a string value and a unit id to an _ID_VERSION; _ID_UNIT is a string here, not an
 * int like the id.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetAttrValuesToCompareObjects
    {
        [Column]
        public int _ID_VERSION { get; set; }

        [Column]
        public string _NAME { get; set; }

        [Column]
        public string _VALUE { get; set; }

        [Column]
        public string _ID_UNIT { get; set; }
    }
}
