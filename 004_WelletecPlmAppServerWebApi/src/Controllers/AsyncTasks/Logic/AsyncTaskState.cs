using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic;

/// <summary>
/// Состояние асинхронной задачи. The ids are those of Enums.AsyncTaskStates, as stored in the
/// database.
/// </summary>
public sealed class AsyncTaskState : Entity<int>
{
    public static readonly AsyncTaskState Pending = new(1, "Ожидает выполнения");

    public static readonly AsyncTaskState Processing = new(2, "Выполняется");

    public static readonly AsyncTaskState Finalizing = new(3, "Завершается");

    public static readonly AsyncTaskState Completed = new(4, "Выполнено");

    public static readonly AsyncTaskState Failed = new(5, "Выполнено с ошибкой");

    public static readonly AsyncTaskState Cancelled = new(6, "Отменено");

    private static readonly AsyncTaskState[] _all = [Pending, Processing, Finalizing, Completed, Failed, Cancelled];

    /// <summary>
    /// Наименование.
    /// </summary>
    public string Name { get; }

    private AsyncTaskState(int id, string name) : base(id)
    {
        Name = name;
    }

    /// <summary>
    /// Все состояния асинхронной задачи.
    /// </summary>
    public static IReadOnlyList<AsyncTaskState> All => _all;

    /// <summary>
    /// Возвращает состояние по указанному идентификатору.
    /// </summary>
    public static Result<AsyncTaskState> FromId(int id)
    {
        var state = Array.Find(_all, s => s.Id == id);

        if (state == null)
        {
            return Result.Failure<AsyncTaskState>($"Состояние асинхронной задачи с идентификатором {id} не существует");
        }

        return Result.Success(state);
    }
}
