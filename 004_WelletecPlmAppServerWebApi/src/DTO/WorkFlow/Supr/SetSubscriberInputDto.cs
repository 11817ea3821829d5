/*
 * Pairs a task id and a subscriber id with an IsTrusted bool that is false by default.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class SetSubscriberInputDto
    {
        public int TaskId { get; set; }
        public int SubscriberId { get; set; }
        public bool IsTrusted { get; set; }
    }
}
