/*
 * Input giving a type id, a document flag and a link name that may be null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypeTypesInputDto
    {
        public int TypeId { get; set; }
        public bool IsDoc { get; set; }
        public string? LinkName { get; set; }
    }
}
