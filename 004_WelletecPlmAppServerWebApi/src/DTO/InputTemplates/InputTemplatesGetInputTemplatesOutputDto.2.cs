/*
 * Describes one template on its own: its id, name, description and mask. It has no active or
 * inherited column, so it lists templates apart from any attribute they are attached to.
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
    public class InputTemplatesGetInputTemplatesOutputDto
    {

        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string? Name { get; set; }

        [Column("_DESCRIPTION")]
        public string? Description { get; set; }

        [Column("_MASK")]
        public string? Mask { get; set; }

    }
}
