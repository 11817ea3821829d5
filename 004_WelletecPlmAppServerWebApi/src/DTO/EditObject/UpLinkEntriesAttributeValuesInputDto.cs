/*
 * Same as UpLinkAttrValuesInputDto, but addressed to a link entry by LinkEntryId instead of to a
 * link.
 */
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpLinkEntriesAttributeValuesInputDto
    {
        public int LinkEntryId { get; set; }

        public string AttributeName { get; set; }

        public string AttributeValue { get; set; }

        public string UnitGuid { get; set; }
    }
}
