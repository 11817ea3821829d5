/*
 * Names the type and attribute whose binding is removed.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class DelTypeAttrInputDto
{
	public string Type { get; set; }
	public string Attr { get; set; }
}
