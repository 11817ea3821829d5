/*
 * Describes one template attached to a type-link attribute: its id, name, mask and description,
 * plus an active flag and an inherited flag. Each property is tagged with its column name.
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
    public class GetTypeLinkAttrTemplatesOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string? Name { get; set; }

        [Column("_MASK")]
        public string? Mask { get; set; }

        [Column("_DESCRIPTION")]
        public string? Description { get; set; }

        /// <summary>
        /// IsActive and Inherited are ints, not bools, in every template row type that carries
        /// them.
        /// </summary>
        [Column("_IS_ACTIVE")]
        public int IsActive { get; set; }

        [Column("_INHERITED")]
        public int Inherited { get; set; }
    }
}
