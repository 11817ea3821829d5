/*
 * Carries one task id with an attribute name and a value, both held as strings.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class UpdateTaskAttrValueInputDto
    {
        public int TaskId { get; set; }
        public string AttrName { get; set; }
        public string Value { get; set; }
    }
}
