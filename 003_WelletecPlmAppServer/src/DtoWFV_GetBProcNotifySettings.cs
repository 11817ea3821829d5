/*
 * Holds one pair of integers, an _ID and its _NOTIFY value, both tagged [Column].
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetBProcNotifySettings
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public int _NOTIFY { get; set; }
    }
}
