/*
 * Targets one attribute on a link. The link is named both by parent and child type, product and
 * version strings and by LinkId, and the input carries a raw JSON value, a unit id, a delete flag
 * and the link type.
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

        public JsonElement AttrValue { get; set; }

        public string UnitId { get; set; }

        public bool DeleteAttr { get; set; }

        public string LinkType { get; set; }
    }
}
