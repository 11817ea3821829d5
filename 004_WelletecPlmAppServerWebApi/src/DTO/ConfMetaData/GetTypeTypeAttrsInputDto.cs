/*
 * Input carrying a parent id, a child id and a link name that may be null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypeTypeAttrsInputDto
    {
        public int ParentId { get; set; }
        public int ChildId { get; set; }
        public string? LinkName { get; set; }
    }
}
