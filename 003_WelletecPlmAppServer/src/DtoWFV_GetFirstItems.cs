/*
 * Internal record of five Column-tagged item properties plus a nullable _ACTIVE.
 * DtoWFV_GetNextPrevItems repeats these six members.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetFirstItems
    {
        [Column] public int _ID_ITEM { get; set; }
        [Column] public int _ITEM_TYPE { get; set; }
        [Column] public int _ITEM_STATE { get; set; }
        [Column] public int _SEQ_TYPE { get; set; }
        [Column] public string _TASK { get; set; }

        [ColumnNullable]
        public int? _ACTIVE { get; set; }
    }
}
