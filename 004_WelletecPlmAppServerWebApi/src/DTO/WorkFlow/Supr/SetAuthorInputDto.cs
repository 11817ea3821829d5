/*
 * Names a task, an author id and a SubscribeAuthor switch that is false by default.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class SetAuthorInputDto
    {
        public int TaskId { get; set; }
        public int AuthorId { get; set; }
        public bool SubscribeAuthor { get; set; }
    }
}
