/*
 * Holds an attribute type's numeric Id and its Name.
 */
namespace Welletec.Plm.AppServer.WebApi.Controllers.MetaDataCustom.Dto;

public class GetAttributeTypesOutputDto
{
	public int Id { get; set; }
	public string Name { get; set; }
}
