/*
 * Internal record matching DtoWFV_GetFirstItems member for member, with _SEQ_NAME added as a
 * seventh Column-tagged string. Only _ACTIVE is nullable.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetNextPrevItems
    {
        [Column] public int _ID_ITEM { get; set; }
        [Column] public int _ITEM_TYPE { get; set; }
        [Column] public int _ITEM_STATE { get; set; }
        [Column] public int _SEQ_TYPE { get; set; }
        [Column] public string _TASK { get; set; }

        [ColumnNullable]
        public int? _ACTIVE { get; set; }

        [Column] public string _SEQ_NAME { get; set; }
    }
}
