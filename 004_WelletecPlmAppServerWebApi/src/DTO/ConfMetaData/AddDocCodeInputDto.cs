/*
 * Holds a code, its name and a type name, all as strings.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
	public class AddDocCodeInputDto
	{
		public string Code { get; set; }
		public string Name { get; set; }
		public string TypeName { get; set; }
	}
}
