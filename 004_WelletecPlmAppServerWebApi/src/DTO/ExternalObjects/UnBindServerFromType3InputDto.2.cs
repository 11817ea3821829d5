/*
 * Names the type and the server whose binding is to be removed. It has the same two string fields
 * as the bind request, neither with a default.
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
    public class UnBindServerFromType3InputDto
    {
        public string TypeName { get; set; }
        public string ServerName { get; set; }
    }
}
