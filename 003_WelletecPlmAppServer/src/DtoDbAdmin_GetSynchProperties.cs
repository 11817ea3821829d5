/*
 * One synch parameter: name, value text, an integer type and _READONLY as an int, whereas
 * DtoDbAdmin_GetDbProperty uses bool for its read-only column.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetSynchProperties
    {
        [Welletec.Plm.Common.Mapping.Column]
        public string _PARAMNAME { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string _PARAMVALUE { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public int _PARAMTYPE { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public int _READONLY { get; set; }
    }
}
