/*
 * Request body with the new stage task text. NewTaskText is nullable and has no validation
 * attribute.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;

public sealed class SetStageTaskInputDto
{
    public string? NewTaskText { get; set; }
}
