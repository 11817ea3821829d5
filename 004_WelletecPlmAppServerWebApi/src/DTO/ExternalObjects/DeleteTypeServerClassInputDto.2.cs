/*
 * Identifies, by ClassId alone, the type-server class entry to delete. The single int defaults to
 * 0 when the request does not supply it.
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

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects
{
    public class DeleteTypeServerClassInputDto
    {
        public int ClassId { get; set; }
    }
}
