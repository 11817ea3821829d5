/*
 * Holds a name and an AttributeTypes value. As with any enum, AttrType can carry an integer that
 * matches no named member.
 */
using Welletec.Plm.AppServer.WebApi.Enums;


namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr 
{
    public class NewAttributeInputDto
    {
        public string Name { get; set; }
        
        public AttributeTypes AttrType { get; set; }
    }
}
