/*
 * API-facing error for one entry: its identifier and the formatted message.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class DeleteLinkEntryErrorDto
    {
        public int LinkEntryId { get; set; }

        public string ErrorMessage { get; set; }
    }
}
