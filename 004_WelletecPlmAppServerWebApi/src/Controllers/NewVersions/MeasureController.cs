/*
 * Exposes the inherited measure endpoints under the version 2.0 route and passes the injected
 * measures contract straight to the base constructor.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ConfigServer;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("2.0")]
    public sealed class MeasureController : Controllers.ServiceContracts.ConfigServer.MeasureController
    {
        public MeasureController(IMeasuresContract measuresSystem) : base(measuresSystem)
        { }
    }
}
