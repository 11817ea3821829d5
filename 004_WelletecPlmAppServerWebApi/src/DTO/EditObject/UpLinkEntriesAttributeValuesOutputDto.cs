/*
 * Result for one link entry attribute: a success flag and an error message, keyed by LinkEntryId
 * and AttributeName.
 */
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public sealed class UpLinkEntriesAttributeValuesOutputDto
    {
        public bool IsSuccess { get; set; }

        public string ErrorMessage { get; set; }

        public int LinkEntryId { get; set; }

        public string AttributeName { get; set; }
    }
}
