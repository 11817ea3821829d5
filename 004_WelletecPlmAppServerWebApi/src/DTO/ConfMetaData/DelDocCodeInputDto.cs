/*
 * Same shape as AddDocCodeInputDto: code, name and type name as strings.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class DelDocCodeInputDto
	{
		public string Code { get; set; }
		public string Name { get; set; }
		public string TypeName { get; set; }
	}
}
