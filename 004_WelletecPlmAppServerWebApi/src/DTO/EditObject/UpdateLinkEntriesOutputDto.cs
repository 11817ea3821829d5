/*
 * Per-entry update result: success flag, entry id and error text.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpdateLinkEntriesOutputDto
    {
        public bool IsSuccess { get; set; }

        public int LinkEntryId { get; set; }

        public string ErrorMessage { get; set; }
    }
}
