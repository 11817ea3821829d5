/*
 * Carries an attribute id, a name and an attribute type given as the AttributeTypes enum.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    using Welletec.Plm.AppServer.WebApi.Enums;

    public class UpdateAttributeInputDto
    {
        public int AttrId { get; set; }
        public string Name { get; set; }
        public AttributeTypes AttrType { get; set; }
    }
}
