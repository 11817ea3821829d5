/*
 * Attribute request for a link identified both by LinkId and by parent and child type, product and
 * version. It also carries a unit and a delete flag.
 */
using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpLinkAttrValueInputDto
    {
        public string ParentType { get; set; }
        public string ParentProduct { get; set; }
        public string ParentVersion { get; set; }
        public string ChildType { get; set; }
        public string ChildProduct { get; set; }
        public string ChildVersion { get; set; }
        public int LinkId { get; set; }
        public string AttrName { get; set; }
        /// <summary>
        /// Held as a JsonElement, so numbers, strings or other JSON kinds pass through without a
        /// fixed type.
        /// </summary>
        public JsonElement AttrValue { get; set; }
        public string UnitId { get; set; }
        public bool DeleteAttr { get; set; }

        public string LinkType { get; set; }
    }
}
