/*
 * Parent, child and link names only, without the flags and multiplicity of AddTypeLinkInputDto.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
	public class DelTypeLinkInputDto
	{
		public string Parent { get; set; }
		public string Child { get; set; }
		public string Link { get; set; }
	}
}
