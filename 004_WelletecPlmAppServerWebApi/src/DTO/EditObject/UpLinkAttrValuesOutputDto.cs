/*
 * Result for one link attribute: a success flag and an error message, keyed by LinkId and
 * AttributeName.
 */
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public sealed class UpLinkAttrValuesOutputDto
    {
        public bool IsSuccess { get; set; }

        public string ErrorMessage { get; set; }

        public int LinkId { get; set; }

        public string AttributeName { get; set; }
    }
}
