namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow;

/// <summary>
/// Итоговые решения в задании со множеством исполнителей.
/// </summary>
public enum MultiTaskDecisions
{
    /// <summary>Не определён.</summary>
    None,

    /// <summary>Выполнено.</summary>
    Complete,

    /// <summary>Отказано.</summary>
    Rejected
}
