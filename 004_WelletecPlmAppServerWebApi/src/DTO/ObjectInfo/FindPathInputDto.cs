/*
 * Input for a path lookup: a type name, product name, version number and version id describing an
 * object, plus a context string.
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
