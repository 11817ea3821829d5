/*
 * Ties a class and a type link, both given by id, to a link code and a quantity code. The unmap
 * request identifies the same pair by ClassId and TypesLinkId alone.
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
    public class MapClassBOLinkInputDto
    {
        public int ClassId { get; set; }
        public int TypesLinkId { get; set; }
        public string LinkBOCode { get; set; }
        public string QuantityBOCode { get; set; }
    }
}
