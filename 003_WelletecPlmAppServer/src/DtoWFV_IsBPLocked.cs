/*
 * Holds an int _LOCKED and a string _LOCKED_NAME, both tagged [Column], matching the pair that
 * DtoWFV_GetBPInfo declares.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoWFV_IsBPLocked
    {
        [Column]
        public int _LOCKED { get; set; }
        [Column]
        public string _LOCKED_NAME { get; set; }
    }
}
