namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigNotifySystem;

/// <summary>
/// Notification settings returned per event. It matches GetNotifySettingsDao plus GroupName and
/// EventName, which must be filled separately since they have no column mapping.
/// </summary>
public class GetNotifySettingsOutputDto
{
    /// <summary>
    ///     Код события
    /// </summary>
    public int Code { get; set; }
    
    /// <summary>
    ///     Наименование группы
    /// </summary>
    public string GroupName { get; set; }

    /// <summary>
    ///     Наименование события
    /// </summary>
    public string EventName { get; set; }

    /// <summary>
    ///     Инициаторам
    /// </summary>
    public bool InitiatorsBeNotified { get; set; }

    /// <summary>
    ///     Исполнителям
    /// </summary>
    public bool ExecutorsBeNotified { get; set; }

    /// <summary>
    ///     Подписчикам
    /// </summary>
    public bool SubscribersBeNotified { get; set; }
    
    /// <summary>
    ///     Проверяюшим
    /// </summary>
    public bool ReviewersBeNotified { get; set; }
}
