/*
 * Carries a task identifier and the integer task kind to set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;

public class ChangeTaskKindInputDto
{
    public int TaskId { get; set; }

    public int TaskKind { get; set; }
}
