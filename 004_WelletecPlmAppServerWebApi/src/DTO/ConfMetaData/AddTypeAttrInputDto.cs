/*
 * Ties an attribute to a type by name, with an Obligatory flag that is false unless set, and rule
 * text.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class AddTypeAttrInputDto
	{
		public string Type { get; set; }
		public string Attr { get; set; }
		public bool Obligatory { get; set; }
		public string Rule { get; set; }
	}
}
