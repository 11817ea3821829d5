/*
 * Pairs a task id with an int Flag whose allowed values this type leaves open.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class SetTimeConflictInputDto
    {
        public int TaskId { get; set; }
        public int Flag { get; set; }
    }
}
