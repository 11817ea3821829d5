/*
 * Removes the mapping between a class and a type link, both identified by id only. The codes set
 * by the map request are not sent.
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
    public class UnMapClassBOLinkInputDto
    {
        public int ClassId { get; set; }
        public int TypesLinkId { get; set; }
    }
}
