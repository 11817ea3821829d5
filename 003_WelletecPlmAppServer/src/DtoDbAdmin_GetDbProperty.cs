/*
 * One database parameter: its value as text, an integer type code and a bool read-only flag.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetDbProperty
    {
        [Welletec.Plm.Common.Mapping.Column]
        public string _PARAM_VALUE { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public int _PARAM_TYPE { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public bool _READ_ONLY { get; set; }
    }
}
