/*
 * Holds four values. Only _PREV_ITEM_ID is an int? under [ColumnNullable], so it alone can be
 * null, while _ITEM_ID, _TYPE and _LINKNAME use [Column].
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoWFV_GetItemSequence
    {
        [ColumnNullable]
        public int? _PREV_ITEM_ID { get; set; }
        [Column]
        public int _ITEM_ID { get; set; }
        [Column]
        public int _TYPE { get; set; }
        [Column]
        public string _LINKNAME { get; set; }
    }
}
