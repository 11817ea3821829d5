/*
 * Gives TypeTypeLinkId as an int and an attribute name as a string.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
	public sealed class DeleteOverrideTypeAndLinkAttrInputDto
	{
		public int TypeTypeLinkId { get; set; }
		public string AttributeName { get; set; }
    }
}
