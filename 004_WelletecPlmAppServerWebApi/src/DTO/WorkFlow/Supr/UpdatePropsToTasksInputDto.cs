/*
 * Pairs several task ids with property values. Every int field is nullable, so a caller can set
 * any subset of them, while Topic and Description are plain strings.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class UpdatePropsToTasksInputDto
    {
        public int[] TaskIds { get; set; }
        public string Topic { get; set; }
        public string Description { get; set; }
        public int? AuthorId { get; set; }
        public int? Priority { get; set; }
        public int? CalcDirection { get; set; }
        public int? BeginRestriction { get; set; }
        public int? EndRestriction { get; set; }
    }
}
