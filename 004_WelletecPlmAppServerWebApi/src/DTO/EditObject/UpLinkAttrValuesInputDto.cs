/*
 * Link attribute request with the value as a string and the unit as a GUID string.
 */
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public sealed class UpLinkAttrValuesInputDto
    {
        public int LinkId { get; set; }

        public string AttributeName { get; set; }

        public string AttributeValue { get; set; }

        public string UnitGuid { get; set; }
    }
}
