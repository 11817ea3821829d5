/*
 * Same fields as AddDocCodeInputDto, naming a document code to remove.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class DelDocCodeInputDto
{
	public string Code { get; set; }
	public string Name { get; set; }
	public string TypeName { get; set; }
}
