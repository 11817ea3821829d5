namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow;

/// <summary>
/// Количество путей перехода от этапа.
/// </summary>
public enum StageNextSteps
{
    /// <summary>Переходов не существует.</summary>
    None,

    /// <summary>Один переход.</summary>
    One,

    /// <summary>Несколько переходов.</summary>
    Several
}
