/*
 * Holds the same two Column-tagged integers, _ID_OLD and _ID_NEW, as DtoWFV_CreateNewBProcess.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_DropAndLoadBProc
    {
        [Column] public int _ID_OLD { get; set; }
        [Column] public int _ID_NEW { get; set; }
    }
}
