/*
 * Attaches a template to an attribute of a type, naming all three by id. The IsActive bool is
 * false unless the request sets it.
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
    public class AddTypeAttrTemplateInputDto
    {
        public int TypeId { get; set; }
        public int AttrId { get; set; }
        public int TemplateId { get; set; }
        public bool IsActive { get; set; }
    }
}
