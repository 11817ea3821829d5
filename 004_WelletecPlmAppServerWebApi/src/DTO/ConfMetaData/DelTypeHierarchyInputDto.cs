/*
 * Parent and child type names, the same as in AddTypeHierarchyInputDto.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
	public class DelTypeHierarchyInputDto
	{
		public string Parent { get; set; }
		public string Child { get; set; }
	}
}
