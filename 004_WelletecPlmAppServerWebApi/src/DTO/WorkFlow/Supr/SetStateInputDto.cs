/*
 * Carries a task id, target state and duration as ints, plus a Comment string and a TaskReference
 * id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class SetStateInputDto
    {
        public int TaskId { get; set; }
        public int State { get; set; }
        public int Duration { get; set; }
        public string Comment { get; set; }
        public int TaskReference { get; set; }
    }
}
