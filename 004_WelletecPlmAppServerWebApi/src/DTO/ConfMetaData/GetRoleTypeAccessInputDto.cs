/*
 * Request input naming a group and a type by string, not by id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetRoleTypeAccessInputDto
    {
        public string GroupName { get; set; }
        public string TypeName { get; set; }
    }
}
