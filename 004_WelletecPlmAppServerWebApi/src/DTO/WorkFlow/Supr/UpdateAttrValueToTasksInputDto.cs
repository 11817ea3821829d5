/*
 * Pairs several task ids with one attribute name and one value, both held as strings.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class UpdateAttrValueToTasksInputDto
    {
        public int[] TaskIds { get; set; }
        public string AttrName { get; set; }
        public string Value { get; set; }
    }
}
