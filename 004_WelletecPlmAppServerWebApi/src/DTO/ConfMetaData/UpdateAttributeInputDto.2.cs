/*
 * Input for changing an attribute, like UpdateAttributeExInputDto but with a DefAccess in place of
 * alias and description.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class UpdateAttributeInputDto
    {
        public string Name { get; set; } = null!;        
        public string NewName { get; set; } = null!;        
        public AttributeTypes? Type { get; set; }
        public string DefValue { get; set; } = null!;        
        public string Source { get; set; } = null!;        
        public string Method { get; set; } = null!;        
        public string List { get; set; } = null!;        
        /// <summary>
        /// Unlike the int in NewAttributeInputDto, this DefAccess is nullable, so an absent value
        /// stays null rather than 0.
        /// </summary>
        public int? DefAccess { get; set; }
        public bool OnlyListItems { get; set; } = false;

        public int System { get; set; }
    }
}
