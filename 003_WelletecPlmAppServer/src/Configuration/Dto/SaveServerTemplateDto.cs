/*
 * Request payload holding an uploaded file and its file name.
 */
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.Configuration.Dto
{
    public sealed class SaveServerTemplateDto
    {
        public IFormFile FileContent { get; set; }
        public string FileName { get; set; }
    }
}
