using System.ComponentModel.DataAnnotations;
using AppServer.Contracts.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

/// <summary>
/// Each id array may be null when nothing of that kind is sent. This type uses TasksIds while the
/// create input uses TaskIds, so the JSON names differ.
/// </summary>
public class CheckUserReplacementInputDto
{
    /// <summary>
    /// Id объектов, принадлежащих MissingUserLogin и для которых нужно выполнить проверку
    /// </summary>
    public int[]? LockIds { get; set; }

    /// <summary>
    /// Id заданий, принадлежащих MissingUserLogin и для которых нужно выполнить проверку
    /// </summary>
    public int[]? TasksIds { get; set; }

    /// <summary>
    /// Id этапов, принадлежащих MissingUserLogin и для которых нужно выполнить проверку
    /// </summary>
    public int[]? StageIds { get; set; }

    /// <summary>
    /// Id маршрутов, принадлежащих MissingUserLogin и для которых нужно выполнить проверку
    /// </summary>
    public int[]? RouteIds { get; set; }
}
