/*
 * Links an attribute to a template, both given by id. IsActive is a bool that is false when
 * omitted.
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
    public class AddAttrTemplateInputDto
    {
        public int AttrId { get; set; }
        public int TemplateId { get; set; }
        public bool IsActive { get; set; }
    }
}
