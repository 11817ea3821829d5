/*
 * Identifies one object version by type name, product name and version number.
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
