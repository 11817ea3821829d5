namespace AppServer.Contracts.Enums.Workflow;

/// <summary>
/// The state of a business process as the workflow contracts report it.
/// </summary>
public enum ProcessStates
{
    New,

    Active,

    Suspended,

    Completed,

    // The names the workflow business logic (003 WorkFlow/WFBL) gives the same states; a
    // cancelled process is stopped (BProcStates.Frozen).
    procsRunning = Active,
    Working = Active,
    InProgress = Active,
    Canceled = Suspended
}
