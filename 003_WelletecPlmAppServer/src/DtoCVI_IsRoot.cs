using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Whether the session's user is an administrator (1) or not (0).
    /// </summary>
    internal class DtoCVI_IsRoot
    {
        [Column] public int _ISROOT { get; set; }
    }
}
