/*
 * Wraps an array of UpLinkInputDto entries so several links go in one payload.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpLinksInputDto
    {
        public UpLinkInputDto[] ObjectsData { get; set; }
    }
}
