/*
 * Internal record in which only _ERR_CODE is nullable and tagged ColumnNullable, while the other
 * four members use Column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_CheckCorrectnessProcess
    {
        [ColumnNullable]
        public int? _ERR_CODE { get; set; }

        [Column] public string _ERR_MSG { get; set; }
        [Column] public int _ERR_TYPE { get; set; }
        [Column] public int _ERR_ITEM { get; set; }
        [Column] public int _ERR_BPROC { get; set; }
    }
}
