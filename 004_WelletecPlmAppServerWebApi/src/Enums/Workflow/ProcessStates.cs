namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow;

/// <summary>
/// Состояния бизнес-процесса.
/// </summary>
public enum ProcessStates
{
    /// <summary>Новый.</summary>
    New,

    /// <summary>Активный.</summary>
    Active,

    /// <summary>Приостановлен.</summary>
    Suspended,

    /// <summary>Завершён.</summary>
    Completed
}
