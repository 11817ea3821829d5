/*
 * Updates the template picked by Id with a new name, mask and description, the same three strings
 * that a new template takes.
 */
using Microsoft.AspNetCore.Mvc;
using System.Data.Common;
using System.Runtime.InteropServices.ComTypes;

using Welletec.Plm.Common;
using Welletec.Plm.AppServer.WebApi.Helpers;
using Welletec.Plm.AppServer.WebApi.Helpers.Dispatcher;
using Welletec.Plm.AppServer.WebApi.Infrastructure;
using Welletec.Plm.AppServer.WebApi.Common;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.InputTemplates
{
    public class UpdateTemplateInputDto
    {
        public int Id { get; set; }
        public string? Name { get; set; }
        public string? Mask { get; set; }
        public string? Description { get; set; }
    }
}
