/*
 * Holds four int values, _ID_ELEM, _ELEM_TYPE, _NUMB and _ELEM_SUBTYPE. Each is a non-nullable
 * [Column] property that starts at 0.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoWFV_GetRouteItems
    {
        [Column]
        public int _ID_ELEM { get; set; }
        [Column]
        public int _ELEM_TYPE { get; set; }
        [Column]
        public int _NUMB { get; set; }
        [Column]
        public int _ELEM_SUBTYPE { get; set; }
    }
}
