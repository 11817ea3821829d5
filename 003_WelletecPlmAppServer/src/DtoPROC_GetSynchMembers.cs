using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// An organization that takes part in synchronization; _CURRENT 1 marks this database's own.
    /// </summary>
    internal class DtoPROC_GetSynchMembers
    {
        [Column] public int _IDORG { get; set; }
        [Column] public int _CURRENT { get; set; }
    }
}
