/*
 * Internal record pairing two integer properties, _ID_OLD and _ID_NEW, both tagged Column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_CreateNewBProcess
    {
        [Column] public int _ID_OLD { get; set; }
        [Column] public int _ID_NEW { get; set; }
    }
}
