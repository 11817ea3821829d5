/*
 * Attaches a template to an attribute of a link between two types, naming every part by name
 * rather than by id.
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
    public class AddTypesLinkAttrTemplateInputDto
    {
        public string ParentName { get; set; }
        public string ChildName { get; set; }
        /// <summary>
        /// LinkName is the only property declared nullable with an explicit null default, so it may
        /// be left out.
        /// </summary>
        public string? LinkName { get; set; } = null;
        public string AttrName { get; set; }
        public string TemplateName { get; set; }
        /// <summary>
        /// IsActive is an int here, not a bool as in the id-based template requests.
        /// </summary>
        public int IsActive { get; set; }
    }
}
