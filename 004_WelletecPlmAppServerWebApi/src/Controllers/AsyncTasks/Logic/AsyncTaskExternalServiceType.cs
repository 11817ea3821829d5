using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic;

/// <summary>
/// Тип внешнего сервиса асинхронной задачи.
/// </summary>
public sealed class AsyncTaskExternalServiceType : Entity<int>
{
    /// <summary>
    /// Глобальный Сервис Скриптов.
    /// </summary>
    public static readonly AsyncTaskExternalServiceType GSS;

    private static readonly AsyncTaskExternalServiceType[] _all;

    /// <summary>
    /// Наименование.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Краткое наименование.
    /// </summary>
    public string ShortName { get; }

    private AsyncTaskExternalServiceType(int id, string name, string shortName) : base(id)
    {
        Name = name;
        ShortName = shortName;
    }

    /// <summary>
    /// Все типы внешних сервисов асинхронной задачи.
    /// </summary>
    public static IReadOnlyList<AsyncTaskExternalServiceType> All => _all;

    static AsyncTaskExternalServiceType()
    {
        GSS = new AsyncTaskExternalServiceType(1, "Глобальный Сервис Скриптов", "ГСС");
        _all = new[]
        {
            GSS
        };
    }

    /// <summary>
    /// Возвращает тип внешнего сервиса по указанному идентификатору.
    /// </summary>
    /// <param name="id">Целочисленный уникальный идентификатор.</param>
    public static Result<AsyncTaskExternalServiceType> FromId(int id)
    {
        // Linear search over All; an id with no matching instance makes Array.Find return null.
        // Database values arrive as short and are widened to int here.
        var state = Array.Find(_all, t => t.Id == id);

        if (state == null)
        {
            // The repository reads .Value directly, so an unknown id stored in the database throws
            // during mapping instead of yielding a task.
            return Result.Failure<AsyncTaskExternalServiceType>($"Тип внешнего сервиса асинхронной задачи с идентификатором {id} не существует");
        }

        return Result.Success(state);
    }
}
