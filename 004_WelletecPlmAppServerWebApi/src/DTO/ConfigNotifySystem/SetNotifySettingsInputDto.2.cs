namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigNotifySystem;

/// <summary>
/// Per-role notification switches for one event. The event code is not carried here, and any flag
/// left out of the body binds as false.
/// </summary>
public class SetNotifySettingsInputDto
{
    /// <summary>
    ///     Оповещать инициаторов 
    /// </summary>
    public bool NotifyInitiators { get; set; }

    /// <summary>
    ///     Оповещать исполнителей
    /// </summary>
    public bool NotifyExecutors { get; set; }

    /// <summary>
    ///     Оповещать подписчиков
    /// </summary>
    public bool NotifySubscribers { get; set; }
    
    /// <summary>
    ///     Оповещать проверяющих
    /// </summary>
    public bool NotifyReviewers { get; set; }
}
