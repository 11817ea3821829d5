/*
 * Type and attribute names only, without the flag and rule of AddTypeAttrInputDto.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class DelTypeAttrInputDto
	{
		public string Type { get; set; }
		public string Attr { get; set; }
	}
}
