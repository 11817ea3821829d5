/*
 * Input for one named attribute of a link; AttributeValue is a JsonElement, so any JSON kind
 * passes through, and an omitted value stays default with ValueKind Undefined.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using System.Text.Json;

    public class SetAbsLinkAttributeValueInputDto
    {
        public int AbsLinkId { get; set; }

        public string AttributeName { get; set; }

        public JsonElement AttributeValue { get; set; }

        public string UnitId { get; set; }
    }
}
