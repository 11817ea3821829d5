namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow;

/// <summary>
/// Состояния этапа.
/// </summary>
public enum StageStates
{
    /// <summary>Новый.</summary>
    New = 0,

    /// <summary>Назначено.</summary>
    Given = 2,

    /// <summary>В работе.</summary>
    InProgress = 3,

    /// <summary>Выполнено.</summary>
    Complete = 4,

    /// <summary>Приостановлено.</summary>
    Suspended = 5,

    /// <summary>Отказано.</summary>
    Rejected = 6
}
