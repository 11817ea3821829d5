/*
 * Input naming a parent type and a child type for a hierarchy entry.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class AddTypeHierarchyInputDto
{
	public string Parent { get; set; }
	public string Child { get; set; }
}
