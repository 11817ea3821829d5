using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

/// <summary>
/// State stays a raw int from _TASK_STATE. No enum is applied here, unlike the stage rows.
/// </summary>
public class GetTasksOfUserOutputDto
{
    /// <summary>
    /// ID задания
    /// </summary>
    [Column("_ID")]
    public int Id { get; set; }

    /// <summary>
    /// Название задания
    /// </summary>
    [Column("_NAME")]
    public string Description { get; set; }

    /// <summary>
    /// Состояние задания
    /// </summary>
    [Column("_TASK_STATE")]
    public int State { get; set; }
}
