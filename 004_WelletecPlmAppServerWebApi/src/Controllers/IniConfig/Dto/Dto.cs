/*
 * Response shape for file-name templates: an optional list of caption and template string pairs.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.Controllers.IniConfig.Dto
{
    public class FileNameTemplateDTO
    {
        public List<FNTemplate>? Templates { get; set; }
    }

    public class FNTemplate
    {
        public string Caption { get; set; }
        public string Template { get; set; }
    }
}
