using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Whether the session's user administers the database (1) or not (0).
    /// </summary>
    internal class DtoCVI_IsRootDPC
    {
        [Column] public int _ISROOT { get; set; }
    }
}
