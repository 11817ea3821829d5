using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Whether the database takes part in synchronization (1) or not (0).
    /// </summary>
    internal class DtoCVI_UseSync
    {
        [Column] public int _RES { get; set; }
    }
}
