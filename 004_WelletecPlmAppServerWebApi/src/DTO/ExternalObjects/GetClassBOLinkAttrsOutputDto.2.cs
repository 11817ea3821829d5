/*
 * Represents one link attribute of a class: the attribute's id, name, enum type and system flag,
 * plus the BoLinkId and code it maps to. Each property is tagged with its column name.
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
    public class GetClassBOLinkAttrsOutputDto
    {
        [Column("_ATTR_ID")]
        public int AttrId { get; set; }

        [Column("_ATTR_NAME")]
        public string? AttrName { get; set; }

        [Column("_ATTR_TYPE")]
        public AttributeTypes AttrType { get; set; }

        /// <summary>
        /// System is an int rather than a bool, so callers compare it against numbers.
        /// </summary>
        [Column("_SYSTEM")]
        public int System { get; set; }

        /// <summary>
        /// The _BO_LINK_ID column name also appears in GetTypeClassBOLinksOutputDto, so rows of the
        /// two types share this value.
        /// </summary>
        [Column("_BO_LINK_ID")]
        public int BoLinkId { get; set; }

        [Column("_BO_LINK_ATTR_CODE")]
        public string? BoLinkAttrCode { get; set; }

    }
}
