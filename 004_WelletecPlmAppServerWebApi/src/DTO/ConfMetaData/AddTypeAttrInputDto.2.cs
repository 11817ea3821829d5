/*
 * Input binding an attribute to a type, with an obligatory flag and a rule string.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class AddTypeAttrInputDto
{
	public string Type { get; set; }
	public string Attr { get; set; }
	public bool Obligatory { get; set; }
	public string Rule { get; set; }
}
