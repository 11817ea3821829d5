/*
 * Request parameters for a path lookup. The properties are lowercase as declared and, unlike the
 * output DTOs, carry no column mapping.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class FindPathInputDto
    {
        public string typeName { get; set; }

        public string productName { get; set; }

        public string versionNumber { get; set; }

        public int idVersion { get; set; }

        public string context { get; set; }
    }
}
