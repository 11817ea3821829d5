/*
 * Holds three int values and one string, _TYPE, each a public [Column]-tagged property; _TYPE
 * starts as null and the ints start at 0.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoSYNC_GetMergeRules
    {
        [Column]
        public int _TYPE_ID { get; set; }
        [Column]
        public string _TYPE { get; set; }
        [Column]
        public int _LINK_ID { get; set; }
        [Column]
        public int _DIRECTION { get; set; }
    }
}
