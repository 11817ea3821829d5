namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Типы прав, которые могут быть перепоручены.
/// </summary>
public enum UserReplacementRightObjectTypes
{
    /// <summary>Разводка занятого объекта.</summary>
    Checkout = 0,

    /// <summary>Задание ТЗ.</summary>
    SuprTask = 1,

    /// <summary>Задание в маршруте.</summary>
    RouteTask = 2,

    /// <summary>Маршрут.</summary>
    Route = 3,

    /// <summary>Задание в маршруте со множеством исполнителей.</summary>
    RouteMultitask = 7
};
