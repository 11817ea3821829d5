/*
 * Input setting one named attribute of a link effectivity, with the value already given as text.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetAbsLinkEffectivityAttributeValueInputDto
    {
        public int AbsLinkEffectivityId { get; set; }

        public string AttributeName { get; set; }

        public string AttributeValue { get; set; }
    }
}
