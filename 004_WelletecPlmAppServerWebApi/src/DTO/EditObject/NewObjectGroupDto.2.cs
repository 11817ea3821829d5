/*
 * Identifies an object by type and product names along with a version id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class NewObjectGroupDto
    {
        public string TypeName { get; set; }

        public string ProductName { get; set; }

        public int VersionId { get; set; }
    }
}
