/*
 * Workflow item kinds; value 3 is skipped, so codes jump from SubFlow to Condition.
 */
namespace Welletec.Plm.AppServer.WorkFlow
{
    enum ItemType
    {
        Operation = 0,
        Stage = 1,
        SubFlow = 2,
        Condition = 4,
        AutoOperation = 5,
        AutoOperationWait = 6,
        MultiTask = 7
    }
}
