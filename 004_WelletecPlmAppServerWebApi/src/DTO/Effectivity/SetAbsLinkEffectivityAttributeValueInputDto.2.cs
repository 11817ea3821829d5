/*
 * Targets a named attribute of an AbsLink effectivity by id; the value here is plain text.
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
