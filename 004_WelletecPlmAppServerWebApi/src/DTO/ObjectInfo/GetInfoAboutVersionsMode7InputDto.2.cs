/*
 * Input naming a version by type, product and version-number strings, plus an int version id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetInfoAboutVersionsMode7InputDto
    {
        public string TypeName { get; set; }

        public string ProductName { get; set; }

        public string VersionNumber { get; set; }

        public int VersionId { get; set; }
    }
}
