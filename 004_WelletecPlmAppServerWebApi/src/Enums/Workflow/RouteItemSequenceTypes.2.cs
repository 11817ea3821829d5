namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow;

/// <summary>
/// Типы последовательностей элементов маршрутов.
/// </summary>
public enum RouteItemSequenceTypes
{
    /// <summary>Прямая последовательность.</summary>
    Direct = 0,

    /// <summary>Обратная последовательность для исполнителя.</summary>
    Reverse = 1,

    /// <summary>Превышение лимита времени.</summary>
    TimeLimitViolation = 4
}
