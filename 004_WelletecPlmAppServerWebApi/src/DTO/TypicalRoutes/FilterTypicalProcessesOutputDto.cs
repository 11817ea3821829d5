namespace Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;

/// <summary>
/// Carries no Column attributes, unlike the result-row types here. Both dates are nullable. CanUse
/// holds the use state as a bool, while ChangeStateTypicalProcessInputDto sets the state through
/// TypicalRouteUseStates.
/// </summary>
public sealed class FilterTypicalProcessesOutputDto
{
    /// <summary>
    /// Id типового процесса
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Имя типового процесса
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Логин владельца типового процесса
    /// </summary>
    public string OwnerLogin { get; set; }

    /// <summary>
    /// Полное имя владельца типового процесса
    /// </summary>
    public string OwnerFullName { get; set; }

    /// <summary>
    /// Дата создания типового процесса
    /// </summary>
    public DateTime? DateOfCreate { get; set; }

    /// <summary>
    /// Дата последнего изменения типового процесса
    /// </summary>
    public DateTime? LastChangedDate { get; set; }

    /// <summary>
    /// Блокировка типового процесса
    /// </summary>
    public bool IsLocked { get; set; }

    /// <summary>
    /// Состояние использования типового процесса
    /// </summary>
    public bool CanUse { get; set; }

    /// <summary>
    /// Unix-имя пользователя, установившего блокировку
    /// </summary>
    public string UserLoginWhoLocked { get; set; }

    /// <summary>
    /// Признак, возможен ли запуск маршрута
    /// </summary>
    public bool CanRun { get; set; }

    /// <summary>
    /// Признак, есть ли доступ к редактированию и созданию по шаблону
    /// </summary>
    public bool CanEditAndCreateBy { get; set; }
}
