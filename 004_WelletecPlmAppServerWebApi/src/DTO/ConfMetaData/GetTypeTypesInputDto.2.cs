/*
 * Input selecting a type by TypeId, with an IsDoc flag and a LinkName.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypeTypesInputDto
    {
        public int TypeId { get; set; }
        public bool IsDoc { get; set; }
        public string LinkName { get; set; } = null!;
    }
}
