/*
 * Holds the type name, product name and version id of one object.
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
