/*
 * Input naming a link by parent id, child id and link name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Measure
{
    public class GetTypeTypeEntitysInputDto
    {
        public int ParentId { get; set; }
        public int ChildId { get; set; }
        public string LinkName { get; set; }
    }
}
