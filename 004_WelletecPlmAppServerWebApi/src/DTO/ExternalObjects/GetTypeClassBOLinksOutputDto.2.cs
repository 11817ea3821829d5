/*
 * Represents one link between a parent type and a child type, together with its link type and the
 * codes mapped to it. Each id is paired with its name, and each property is tagged with its column
 * name.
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

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects
{
    public class GetTypeClassBOLinksOutputDto
    {
        /// <summary>
        /// The property name TypesLinkId matches the field that the map and unmap link requests
        /// carry.
        /// </summary>
        [Column("_TYPES_LINK_ID")]
        public int TypesLinkId { get; set; }

        [Column("_ID_PARENT")]
        public int IdParent { get; set; }

        [Column("_PARENT_NAME")]
        public string? ParentName { get; set; }

        [Column("_ID_CHILD")]
        public int IdChild { get; set; }

        [Column("_CHILD_NAME")]
        public string? ChildName { get; set; }

        [Column("_LINK_TYPE_ID")]
        public int LinkTypeId { get; set; }

        [Column("_LINK_TYPE_NAME")]
        public string? LinkTypeName { get; set; }

        /// <summary>
        /// IsQuantity is an int rather than a bool, and it sits beside a separate QuantityCode
        /// string.
        /// </summary>
        [Column("_IS_QUANTITY")]
        public int IsQuantity { get; set; }

        [Column("_BO_LINK_ID")]
        public int BoLinkId { get; set; }

        [Column("_QUANTITY_CODE")]
        public string? QuantityCode { get; set; }

        [Column("_LINK_CODE")]
        public string? LinkCode { get; set; }
    }
}
