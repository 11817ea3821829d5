/*
 * Detaches a template from an attribute of a link between two types, with every part given by
 * name. It has the same fields as the add request except IsActive.
 */
using Welletec.Plm.AppServer.WebApi.Models;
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
    public class DelTypesLinkAttrTemplateInputDto
    {
        public string ParentName { get; set; }
        public string ChildName { get; set; }
        /// <summary>
        /// LinkName is the only optional field, and it defaults to null.
        /// </summary>
        public string? LinkName { get; set; } = null;
        public string AttrName { get; set; }
        public string TemplateName { get; set; }
    }
}
