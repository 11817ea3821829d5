/*
 * Names the parent and child type of a hierarchy entry to remove.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class DelTypeHierarchyInputDto
{
	public string Parent { get; set; }
	public string Child { get; set; }
}
