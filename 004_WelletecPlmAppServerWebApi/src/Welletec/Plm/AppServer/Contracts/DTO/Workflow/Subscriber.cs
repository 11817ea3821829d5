using Welletec.Plm.AppServer.Contracts.Enums.Workflow;

namespace Welletec.Plm.AppServer.Contracts.DTO.Workflow;

/// <summary>
/// Пользователь задачи
/// </summary>
public class Subscriber
{
    /// <summary>
    /// Идентификатор назначенного пользователя (или группы) 
    /// </summary>
    public int SubscriberId { get; set; }

    /// <summary>
    /// Признак назначен ли пользователь для выполнения ручной задачи
    /// </summary>
    public bool IsTrusted { get; set; }
}
