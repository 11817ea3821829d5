/*
 * Pairs a task id with an int Completion; this type sets no range on it.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class SetTaskCompletionInputDto
    {
        public int TaskId { get; set; }
        public int Completion { get; set; }
    }
}
