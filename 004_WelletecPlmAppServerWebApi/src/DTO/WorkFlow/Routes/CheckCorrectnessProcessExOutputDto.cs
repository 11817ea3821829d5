using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// Each row reports one route problem. Type classifies it, while ItemId and RouteId locate it; both
/// are plain ints, so every row must carry them.
/// </summary>
public sealed class CheckCorrectnessProcessExOutputDto
{
    /// <summary>
    /// Код ошибки
    /// </summary>
    [Column("_ERR_CODE")]
    public int Code { get; set; }

    /// <summary>
    /// Сообщение об ошибке
    /// </summary>
    [Column("_ERR_MSG")]
    public string Message { get; set; }

    /// <summary>
    /// Тип проблемы с маршрутом
    /// </summary>
    [Column("_ERR_TYPE")]
    public RouteSchemeProblemTypes Type { get; set; }

    /// <summary>
    /// Задача или точка маршрута, в которой произошла ошибка
    /// </summary>
    [Column("_ERR_ITEM")]
    public int ItemId { get; set; }

    /// <summary>
    /// Маршрут, в котором произошла ошибка
    /// </summary>
    [Column("_ERR_BPROC")]
    public int RouteId { get; set; }
}
