/*
 * Represents one attribute of a class as a row: its name, its type as the AttributeTypes enum, and
 * the BoAttr it is paired with. Each property is tagged with its column name.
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
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects
{
    public class GetClassAttrsOutputDto
    {
        [Column("_ATTR_NAME")]
        public string? AttrName { get; set; }

        /// <summary>
        /// AttrType is declared as the AttributeTypes enum rather than a raw number, so its value
        /// is exposed through that enum.
        /// </summary>
        [Column("_ATTR_TYPE")]
        public AttributeTypes AttrType { get; set; }

        [Column("_BO_ATTR")]
        public string? BoAttr { get; set; }

    }
}
