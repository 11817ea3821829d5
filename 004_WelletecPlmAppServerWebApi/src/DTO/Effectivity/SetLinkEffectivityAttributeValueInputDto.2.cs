/*
 * Targets a named attribute of a link effectivity by id, with the value as plain text.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetLinkEffectivityAttributeValueInputDto
    {
        public int LinkEffectivityId { get; set; }
        public string AttributeName { get; set; }
        public string AttributeValue { get; set; }
    }
}
