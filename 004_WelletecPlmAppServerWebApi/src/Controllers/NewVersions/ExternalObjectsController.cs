/*
 * Publishes the inherited external-objects endpoints on the version 2.0 route. Its only code is a
 * constructor that passes the injected external-objects contract on to the base controller.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ConfigServer;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("2.0")]
    public sealed class ExternalObjectsController : Controllers.ServiceContracts.ConfigServer.ExternalObjectsController
    {
        public ExternalObjectsController(IExternalObjectsContract externalObjectsSystem) : base(externalObjectsSystem)
        { }
    }
}
