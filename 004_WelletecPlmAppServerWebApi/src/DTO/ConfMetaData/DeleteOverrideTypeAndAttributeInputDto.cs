/*
 * A sealed class that names a type and an attribute as two strings.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
	public sealed class DeleteOverrideTypeAndAttributeInputDto
	{
		public string TypeName { get; set; }
		public string AttributeName { get; set; }
    }
}
