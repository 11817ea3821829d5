namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow;

/// <summary>
/// Типы отчёта о времени выполнения работы.
/// </summary>
public enum LimitPointTypes
{
    /// <summary>с даты назначения задания.</summary>
    FromReceive,

    /// <summary>с даты запуска бизнес-процесса.</summary>
    FromStart
}
