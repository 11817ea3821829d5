/*
 * Request that names one attribute by version id, attribute name and link id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetAttrPlainTextValueInputDto
    {
        public int IdVersion { get; set; }

        public string AttrName { get; set; }

        public int IdLink { get; set; }
    }
}
