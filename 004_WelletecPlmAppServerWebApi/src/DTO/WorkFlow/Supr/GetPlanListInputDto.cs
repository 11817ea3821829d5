/*
 * Carries the plan-list request: the user, three role values as short, a task-state list and a
 * ShowArchive value; the WithMode subclass adds Mode.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;

public class GetPlanListInputDto
{
    public int UserId { get; set; }

    public short InitiatorRole { get; set; }

    public short ExecutorRole { get; set; }

    public short SubscriberRole { get; set; }

    public int[] StateList { get; set; }
    
    public int ShowArchive { get; set; }
}

public class GetPlanListWithModeInputDto : GetPlanListInputDto
{
    public int Mode { get; set; }
}
