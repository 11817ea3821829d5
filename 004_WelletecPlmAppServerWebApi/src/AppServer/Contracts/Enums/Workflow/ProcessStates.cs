namespace AppServer.Contracts.Enums.Workflow;

/// <summary>
/// The state of a business process as the workflow contracts report it.
/// </summary>
public enum ProcessStates
{
    New,

    Active,

    Suspended,

    Completed
}
