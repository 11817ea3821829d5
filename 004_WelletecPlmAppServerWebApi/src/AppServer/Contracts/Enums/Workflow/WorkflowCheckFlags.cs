namespace AppServer.Contracts.Enums.Workflow;

/// <summary>
/// What a workflow operation checks and runs besides its own change; each name is its own bit,
/// None and CheckNothing are the empty set.
/// </summary>
[Flags]
public enum WorkflowCheckFlags
{
    None = 0,

    CheckNothing = 0,

    CheckAccess = 1,

    ExecuteHandlers = 2,

    CallStageHandlers = 4,

    ExecEvents = 8,

    FireAutoOperations = 16,

    AllowAutoOperation = 32,

    IsNotMessage = 64,

    TackOnRoute = 128,

    StartCurrentEx = 256,

    WorkflowCheckForNewState = 512,

    UpdateProcessStateByItems = 1024
}
