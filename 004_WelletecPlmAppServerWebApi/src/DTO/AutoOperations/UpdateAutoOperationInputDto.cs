using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.AutoOperations;

/// <summary>
/// Every property is nullable, so any of them can be omitted. DeleteHandlerId and DeleteScript
/// default to false rather than null when absent.
/// </summary>
public sealed class UpdateAutoOperationInputDto
{
    /// <summary>
    /// Наименование
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// Тип
    /// </summary>
    public AutoOperationTypes? Type { get; set; }

    /// <summary>
    /// Доступна
    /// </summary>
    public bool? IsActive { get; set; }

    /// <summary>
    /// Id обработчика операции (0 - по умолчанию)
    /// </summary>
    public Guid? HandlerId { get; set; }

    /// <summary>
    /// Удалить текущий Id обработчика
    /// </summary>
    public bool? DeleteHandlerId { get; set; } = false;

    /// <summary>
    /// Текст скрипта операции
    /// </summary>
    public string? Script { get; set; }

    /// <summary>
    /// Удалить текст скрипта
    /// </summary>
    public bool? DeleteScript { get; set; } = false;

    /// <summary>
    /// Завершающий
    /// </summary>
    public bool? IsFinishing { get; set; }

    /// <summary>
    /// Переменные
    /// </summary>
    public AutoOperationVariable[]? Variables { get; set; }
}
