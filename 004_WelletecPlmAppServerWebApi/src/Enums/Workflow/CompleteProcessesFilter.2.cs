namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow;

/// <summary>
/// Типы фильтров для выборки процессов.
/// </summary>
public enum CompleteProcessesFilter
{
    /// <summary>Все процессы.</summary>
    All,

    /// <summary>Процессы, в которых текущий пользователь является инициатором.</summary>
    Initiator,

    /// <summary>Процессы, в которых текущий пользователь является ответственным.</summary>
    Auditor,

    /// <summary>Процессы, в которых текущий пользователь является инициатором или ответственным.</summary>
    InitiatorOrAuditor
}
