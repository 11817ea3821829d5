/*
 * Pairs an attachment id with an AttachmentName string.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class UpdateTaskAttachmentInputDto
    {
        public int TaskAttachmentId { get; set; }
        public string AttachmentName { get; set; }
    }
}
