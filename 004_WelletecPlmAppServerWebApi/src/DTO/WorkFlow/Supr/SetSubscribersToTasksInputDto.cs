/*
 * Pairs an array of task ids with an array of Subscriber entries; neither array is initialized.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    using Welletec.Plm.AppServer.Contracts.DTO.Workflow;

    public class SetSubscribersToTasksInputDto
    {
        public int[] TaskIds { get; set; }
        public Subscriber[] Subscribers { get; set; }
    }
}
