using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.AutoOperations;

/// <summary>
/// Name rejects null, empty and whitespace-only strings. Type defaults to AutoOperation when
/// omitted. Variables may be null.
/// </summary>
public sealed class CreateAutoOperationInputDto
{
    /// <summary>
    /// Наименование
    /// </summary>
    [Required(AllowEmptyStrings = false)]
    public string Name { get; set; }

    /// <summary>
    /// Доступна
    /// </summary>
    public bool IsAllowed { get; set; }

    /// <summary>
    /// Тип
    /// </summary>
    public AutoOperationTypes Type { get; set; } = AutoOperationTypes.AutoOperation;

    /// <summary>
    /// Id обработчика операции (0 - по умолчанию)
    /// </summary>
    public Guid? HandlerId { get; set; }

    /// <summary>
    /// Текст скрипта операции
    /// </summary>
    public string? Script { get; set; }

    /// <summary>
    /// Завершающий
    /// </summary>
    public bool IsFinishing { get; set; }

    /// <summary>
    /// Переменные
    /// </summary>
    public AutoOperationVariable[]? Variables { get; set; }
}
