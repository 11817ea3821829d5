/*
 * Input naming a user and a type, both null until set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetUserTypeAccessInputDto
    {
        public string UserName { get; set; } = null!;
        public string TypeName { get; set; } = null!;
    }
}
