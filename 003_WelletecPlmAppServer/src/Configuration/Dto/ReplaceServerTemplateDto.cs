/*
 * Request payload that pairs an uploaded file and file name with an ArchiveGuid.
 */
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.Configuration.Dto
{
    public sealed class ReplaceServerTemplateDto
    {
        public Guid ArchiveGuid { get; set; }
        public IFormFile FileContent { get; set; }
        public string FileName { get; set; }
    }
}
