namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow;

/// <summary>
/// Типы этапов.
/// </summary>
public enum StageTypes
{
    /// <summary>Этап.</summary>
    Stage = 1,

    /// <summary>Вложенный бизнес-процесс.</summary>
    SubFlow = 2,

    /// <summary>Этапное задание со множеством исполнителей.</summary>
    MultiTask = 7
}
