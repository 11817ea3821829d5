using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigNotifySystem;

/// <summary>
/// Row shape for users exempt from notifications, mapped by Column names. The role flags are ints,
/// not bools, so check them as nonzero. IsReviewer maps to the _CHECKER column, and Status must
/// match UserStatuses values.
/// </summary>
public class GetIgnoreNotifyUsersOutputDto
{
    /// <summary>
    ///     Id
    /// </summary>
    [Column("_ID")]
    public int Id { get; set; }

    /// <summary>
    ///     Логин
    /// </summary>
    [Column("_NAME")]
    public string Login { get; set; }
    
    /// <summary>
    ///     Полное имя сотрудника
    /// </summary>
    [Column("_FULLNAME")]
    public string FullName { get; set; }
    
    /// <summary>
    ///     Статус
    /// </summary>
    [Column("_STATUS")]
    public UserStatuses Status { get; set; }

    /// <summary>
    ///     Инициатор
    /// </summary>
    [Column("_INITIATOR")]
    public int IsInitiator { get; set; }

    /// <summary>
    ///     Исполнитель
    /// </summary>
    [Column("_EXECUTOR")]
    public int IsExecutor { get; set; }

    /// <summary>
    ///     Подписчик
    /// </summary>
    [Column("_SUBSCRIBER")]
    public int IsSubscriber { get; set; }

    /// <summary>
    ///     Проверяющий
    /// </summary>
    [Column("_CHECKER")]
    public int IsReviewer { get; set; }
}
