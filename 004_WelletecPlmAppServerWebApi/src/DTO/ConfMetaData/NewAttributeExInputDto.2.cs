/*
 * Input for defining an attribute: name, AttributeTypes kind, default value, source, method, list,
 * System, alias and description.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class NewAttributeExInputDto
    {
        public string Name { get; set; } = null!;
        public AttributeTypes Type { get; set; }
        public string DefValue { get; set; } = null!;
        public string Source { get; set; } = null!;
        public string Method { get; set; } = null!;
        public string List { get; set; } = null!;
        /// <summary>
        /// The explicit false matches the bool default, so a request that omits OnlyListItems
        /// leaves it false.
        /// </summary>
        public bool OnlyListItems { get; set; } = false;
        public int System { get; set; }
        public string Alias { get; set; } = null!;
        public string Description { get; set; } = null!;
    }
}
