using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic;

/// <summary>
/// Категория асинхронной задачи.
/// </summary>
public sealed class AsyncTaskCategory : Entity<int>
{
    /// <summary>
    /// Серверные отчёты.
    /// </summary>
    public static readonly AsyncTaskCategory ServerReports;

    /// <summary>
    /// Фоновые преобразования.
    /// </summary>
    public static readonly AsyncTaskCategory BackgroundConversions;

    private static readonly AsyncTaskCategory[] _all;

    /// <summary>
    /// Наименование.
    /// </summary>
    public string Name { get; }

    private AsyncTaskCategory(int id, string name) : base(id)
    {
        Name = name;
    }

    /// <summary>
    /// Все категории асинхронной задачи.
    /// </summary>
    public static IReadOnlyList<AsyncTaskCategory> All => _all;

    static AsyncTaskCategory()
    {
        // Ids must stay distinct, because Entity<int> treats two categories with the same Id as
        // equal.
        ServerReports = new AsyncTaskCategory(1, "Серверные отчёты");
        BackgroundConversions = new AsyncTaskCategory(2, "Фоновые преобразования");
        // This array is built after the instances above; building it first would fill All with
        // nulls.
        _all = new[]
        {
            ServerReports,
            BackgroundConversions
        };
    }
}
