using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Whether this database is the centre of a distributed structure (1) or not (0).
    /// </summary>
    internal class DtoCVI_GetBiDPC
    {
        [Column] public int _RES { get; set; }
    }
}
