namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Типы объектов комментариев.
/// </summary>
public enum CommentObjectTypes: int
{
    /// <summary>Объект.</summary>
    Object = 1,

    /// <summary>Задание ТЗ.</summary>
    SuprTask = 5,

    /// <summary>Бизнес-процесс.</summary>
    BusinessProcess = 6,

    /// <summary>Задание в маршруте.</summary>
    WorkflowTask = 9
}
