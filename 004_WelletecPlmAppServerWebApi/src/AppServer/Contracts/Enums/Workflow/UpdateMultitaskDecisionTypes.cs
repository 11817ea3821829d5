namespace AppServer.Contracts.Enums.Workflow;

/// <summary>
/// A worker's decision on a multitask, sent to SetMultiTaskWorkerDecision as its number.
/// </summary>
public enum UpdateMultitaskDecisionTypes
{
    None = 0,

    Complete,

    Rejected
}
