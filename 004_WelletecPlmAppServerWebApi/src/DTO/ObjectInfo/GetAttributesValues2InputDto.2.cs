/*
 * Request that carries version ids and attribute ids as one string each.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetAttributesValues2InputDto
    {
        public string Ids { get; set; }

        public string AttrIds { get; set; }
    }
}
