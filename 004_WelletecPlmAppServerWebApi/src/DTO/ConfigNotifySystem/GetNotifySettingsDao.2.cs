using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigNotifySystem;

/// <summary>
/// Raw row of notification settings per event code, mapped by Column names. The reviewer flag maps
/// to _CHECKER. It lacks the group and event names that the output DTO adds.
/// </summary>
public class GetNotifySettingsDao
{
    /// <summary>
    ///     Код события
    /// </summary>
    [Column("_CODE")]
    public int Code { get; set; }
    
    /// <summary>
    ///     Инициаторам
    /// </summary>
    [Column("_INITIATOR")]
    public bool InitiatorsBeNotified { get; set; }

    /// <summary>
    ///     Исполнителям
    /// </summary>
    [Column("_EXECUTOR")]
    public bool ExecutorsBeNotified { get; set; }

    /// <summary>
    ///     Подписчикам
    /// </summary>
    [Column("_SUBSCRIBER")]
    public bool SubscribersBeNotified { get; set; }
    
    /// <summary>
    ///     Проверяющим
    /// </summary>
    [Column("_CHECKER")]
    public bool ReviewersBeNotified { get; set; }
}
