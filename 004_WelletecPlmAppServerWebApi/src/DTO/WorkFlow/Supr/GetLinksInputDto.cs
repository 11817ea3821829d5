/*
 * Request fields: a task id, a direction, a Full value and an attribute-name array.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetLinksInputDto
    {
        public int TaskId { get; set; }
        public int Direction { get; set; }
        public int Full { get; set; }
        public string[] AttrList { get; set; }
    }
}
