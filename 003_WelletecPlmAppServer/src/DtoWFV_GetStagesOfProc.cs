/*
 * Internal record of three Column-tagged integers: an item id, a state and an item type.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetStagesOfProc
    {
        [Column] public int _ID_ITEM { get; set; }
        [Column] public int _STATE { get; set; }
        [Column] public int _ITEM_TYPE { get; set; }
    }
}
