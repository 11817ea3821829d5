/*
 * Input giving a document code's code, name and owning type name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class AddDocCodeInputDto
{
	public string Code { get; set; }
	public string Name { get; set; }
	public string TypeName { get; set; }
}
