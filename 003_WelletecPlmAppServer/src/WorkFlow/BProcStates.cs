/*
 * Process state codes, from New through Finish.
 */
namespace Welletec.Plm.AppServer.WorkFlow
{
    enum BProcStates
    {
        New = 0,
        Active = 1,
        Frozen = 2,
        /// <summary>
        /// Has the same value as Frozen, so a stored 2 cannot tell the two apart.
        /// </summary>
        FrozenAndChangeFlow = 2,
        Finish = 3
    }
}
