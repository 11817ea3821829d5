/*
 * Request to set or delete one attribute on the link given by LinkId.
 */
using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpLinkAttrValueForBoInputDto
    {
        public int LinkId { get; set; }
        public string AttrName { get; set; }
        /// <summary>
        /// Holds a raw JSON value of any kind, and stays default (ValueKind Undefined) when
        /// omitted.
        /// </summary>
        public JsonElement AttrValue { get; set; }
        public string UnitId { get; set; }
        public bool DeleteAttr { get; set; }

        public string LinkType { get; set; }

        public int BindingRuleId { get; set; }
        public string Location { get; set; }
    }
}
