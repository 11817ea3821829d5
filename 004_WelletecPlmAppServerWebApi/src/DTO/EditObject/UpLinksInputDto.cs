/*
 * Batch wrapper holding an array of UpLinkInputDto, which is null when the body omits it.
 */
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpLinksInputDto
    {
        public UpLinkInputDto[] ObjectsData { get; set; }
    }
}
