/*
 * Identifies one version by type name, product name and version number strings.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class KillVersionInputDto
    {
        public string TypeName { get; set; }

        public string ProductName { get; set; }

        public string VersionNumber { get; set; }
    }
}
