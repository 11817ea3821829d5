/*
 * Holds one task attachment id, defaulting to 0 when not supplied.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class DeleteTaskAttachmentInputDto
    {
        public int TaskAttachmentId { get; set; }
    }
}
