/*
 * Pairs two int values, _ID_TYPE and _ID_STATE, as [Column]-tagged properties that both start at
 * 0.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoGetVersionTypeAndState
    {
        [Column]
        public int _ID_TYPE { get; set; }
        [Column]
        public int _ID_STATE { get; set; }
    }
}
