/*
 * Publishes the inherited main-system connection endpoints on the version 2.0 route. Its only code
 * is a constructor that forwards the injected connection contract to the base controller.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("2.0")]
    public sealed class MainSystemConnectionController : Controllers.ServiceContracts.MainSystemConnectionController
    {
        public MainSystemConnectionController(IMainSystemConnectionContract mainSystemConnection) : base(mainSystemConnection)
        {
        }
    }
}
