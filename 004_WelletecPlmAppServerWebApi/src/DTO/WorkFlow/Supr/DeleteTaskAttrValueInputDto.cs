/*
 * Pairs a task id with an attribute name; the name stays null unless set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class DeleteTaskAttrValueInputDto
    {
        public int TaskId { get; set; }
        public string AttrName { get; set; }
    }
}
