namespace AppServer.Contracts.Enums.Workflow;

/// <summary>
/// The point a stage's term is counted from.
/// </summary>
public enum LimitPointTypes
{
    FromReceive,

    FromStart
}
