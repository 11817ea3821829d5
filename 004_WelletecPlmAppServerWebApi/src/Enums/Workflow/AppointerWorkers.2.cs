namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow;

/// <summary>
/// Перечисление упрощённых вариантов назначания исполнителей.
/// </summary>
public enum AppointerWorkers
{
    /// <summary>Отсутствует.</summary>
    None,

    /// <summary>Инициатор.</summary>
    Initiator,

    /// <summary>Исполнители.</summary>
    Workers,

    /// <summary>Инициатор и исполнители.</summary>
    InitiatorAndWorkers
}
