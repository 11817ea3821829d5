/*
 * Carries the lock, task, stage and route id arrays that a replacement check is run against.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

public class CheckUserReplacementInputDto
{
    public int[] LockIds { get; set; }

    public int[] TasksIds { get; set; }

    public int[] StageIds { get; set; }

    public int[] RouteIds { get; set; }
}
