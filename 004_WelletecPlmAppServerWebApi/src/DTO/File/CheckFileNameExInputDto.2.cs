/*
 * Holds a file name and a local name to check. Both are nullable, so either may be absent from the
 * request.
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

namespace Welletec.Plm.AppServer.WebApi.DTO.File
{
    public class CheckFileNameExInputDto
    {
        public string? FileName { get; set; }
        public string? Localname { get; set; }
    }
}
