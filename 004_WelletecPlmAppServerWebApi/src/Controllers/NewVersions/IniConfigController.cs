/*
 * Exposes the inherited INI configuration endpoints on the version 2.0 route and passes the
 * injected COD file manager to the base controller.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.WebApi.Controllers.IniConfig;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("2.0")]
    public sealed class IniConfigController : Controllers.IniConfig.IniConfigController
    {
        public IniConfigController(ICodFileManager codFileManager) : base(codFileManager) { }
    }
}
