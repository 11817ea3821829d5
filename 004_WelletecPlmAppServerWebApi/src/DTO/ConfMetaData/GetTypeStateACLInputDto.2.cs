/*
 * Request input naming a type and a state by string.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypeStateACLInputDto
    {
        public string TypeName { get; set; }
        public string StateName { get; set; }
    }
}
