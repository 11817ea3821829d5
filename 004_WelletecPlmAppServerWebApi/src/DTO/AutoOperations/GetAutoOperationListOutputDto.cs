using System.Text.Json.Serialization;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.AutoOperations;

/// <summary>
/// VariablesXml is read from _VARIABLE but kept out of JSON. Variables and Type carry no Column
/// attribute, so they have to be filled after mapping, not from the row.
/// </summary>
public sealed class GetAutoOperationListOutputDto
{
    /// <summary>
    /// Id
    /// </summary>
    [Column("_ID")]
    public int Id { get; set; }

    /// <summary>
    /// Наименование
    /// </summary>
    [Column("_NAME")]
    public string Name { get; set; }

    /// <summary>
    /// Переменные
    /// </summary>
    [JsonIgnore]
    [Column("_VARIABLE")]
    public string VariablesXml { get; set; }

    /// <summary>
    /// Переменные
    /// </summary>
    public List<AutoOperationVariable> Variables { get; set; }

    /// <summary>
    /// Для всех
    /// </summary>
    [Column("_SYSTEM")]
    public bool IsSystem { get; set; }

    /// <summary>
    /// Текст скрипта операции
    /// </summary>
    [Column("_ACTION")]
    public string? Script { get; set; }

    /// <summary>
    /// Доступна
    /// </summary>
    [Column("_ACTIVE")]
    public bool IsAllowed { get; set; }

    /// <summary>
    /// Тип
    /// </summary>
    public AutoOperationTypes Type { get; set; }

    /// <summary>
    /// Id обработчика операции (0 - по умолчанию)
    /// </summary>
    [Column("_SCRIPT_GUID")]
    public Guid? HandlerId { get; set; }

    /// <summary>
    /// Завершающий
    /// </summary>
    [Column("_IS_FINISH")]
    public bool IsFinishing { get; set; }
}
