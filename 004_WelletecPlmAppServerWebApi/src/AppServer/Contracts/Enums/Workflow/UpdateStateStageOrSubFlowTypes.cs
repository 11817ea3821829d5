namespace AppServer.Contracts.Enums.Workflow;

/// <summary>
/// Новое состояние этапа или подпроцесса; значение передаётся как код состояния элемента (StageStates).
/// </summary>
public enum UpdateStateStageOrSubFlowTypes
{
}
