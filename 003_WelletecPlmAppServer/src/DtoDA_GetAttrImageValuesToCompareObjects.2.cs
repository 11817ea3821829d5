/*
 * Ties a name and a byte[] image to an _ID_VERSION; unlike the value-based counterpart it carries
 * no unit.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetAttrImageValuesToCompareObjects
    {
        [Column]
        public int _ID_VERSION { get; set; }

        [Column]
        public string _NAME { get; set; }

        [Column]
        public byte[] _IMAGE { get; set; }
    }
}
