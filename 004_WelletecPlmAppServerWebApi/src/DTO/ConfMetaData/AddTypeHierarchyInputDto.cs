/*
 * Names a parent type and a child type as two strings.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class AddTypeHierarchyInputDto
	{
		public string Parent { get; set; }
		public string Child { get; set; }
	}
}
