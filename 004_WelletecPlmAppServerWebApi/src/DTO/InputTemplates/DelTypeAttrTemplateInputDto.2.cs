/*
 * Detaches a template from one attribute of a type, naming the type, the attribute and the
 * template by id. It carries the same ids as the add request, without IsActive.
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
    public class DelTypeAttrTemplateInputDto
    {
        public int TypeId { get; set; }
        public int AttrId { get; set; }
        public int TemplateId { get; set; }
    }
}
