/*
 * Input naming a parent id, a child id and the LinkName between them.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypeTypeAttrsInputDto 
    {
        public int ParentId { get; set; }

        public int ChildId { get; set; }

        public string LinkName { get; set; } = null!;       
    }
}
