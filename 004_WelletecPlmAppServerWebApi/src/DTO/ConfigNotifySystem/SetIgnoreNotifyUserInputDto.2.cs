namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigNotifySystem;

/// <summary>
/// Per-role exemption flags for a user. The user is identified elsewhere in the request, since no
/// id is carried here. Unset flags bind as false.
/// </summary>
public class SetIgnoreNotifyUserInputDto
{
    /// <summary>
    ///     Назначить инициатором
    /// </summary>
    public bool AppointAsInitiator { get; set; }

    /// <summary>
    ///     Назначить исполнителем
    /// </summary>
    public bool AppointAsExecutor { get; set; }

    /// <summary>
    ///     Назначить подписчиком
    /// </summary>
    public bool AppointAsSubscriber { get; set; }

    /// <summary>
    ///     Назначить проверяющим
    /// </summary>
    public bool AppointAsReviewer { get; set; }
}
