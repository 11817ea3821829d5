using System.Collections.Generic;
using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpdateLinkAttributeValuesForBoInputDto
    {
        /// <summary>
        /// One request carries several link attribute writes, each with its own LinkId.
        /// </summary>
        public List<UpdateBoLinkAttributeValueDto> AttributeValues { get; set; }
    }

    public class UpdateBoLinkAttributeValueDto
    {
        public int LinkId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Nullable JsonElement, so an omitted Value stays null rather than becoming a default
        /// JsonElement.
        /// </summary>
        public JsonElement? Value { get; set; }

        public string UnitId { get; set; }



        /// <summary>
        /// ES 232487. No validation, because feature not working as expected
        /// </summary>
        public int BindingRuleId { get; set; }

        /// <summary>
        /// ES 232487. No validation, because feature not working as expected
        /// </summary>
        public string Location { get; set; }
    }
}
