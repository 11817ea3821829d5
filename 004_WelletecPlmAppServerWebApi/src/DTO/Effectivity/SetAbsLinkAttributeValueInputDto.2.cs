/*
 * Targets a named attribute on an AbsLink by id, carrying the value as raw JSON plus a unit id.
 */
using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetAbsLinkAttributeValueInputDto
    {
        public int AbsLinkId { get; set; }
        public string AttributeName { get; set; }
        public JsonElement AttributeValue { get; set; }
        public string UnitId { get; set; }
    }
}
