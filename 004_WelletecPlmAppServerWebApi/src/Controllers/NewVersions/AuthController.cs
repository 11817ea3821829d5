/*
 * Exposes the inherited Auth controller under a version 2.0 route, so a request to api/v2.0/Auth
 * reaches the base class's behaviour; the subclass adds no members of its own.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("2.0")]
    public sealed class AuthController : Auth.AuthController
    {
        /// <summary>
        /// Passes all five injected services to the base constructor unchanged and in the same
        /// order.
        /// </summary>
        public AuthController(IOrgStructureContract orgStructureSystem, IMetaDataContract metaDataSystem,
            IMainSystemConnectionContract connection, IAuthenticationSchemeProvider authProvider,
            IEventHandlerContract eventHandler) : base(orgStructureSystem, metaDataSystem, connection,
            authProvider, eventHandler)
        {
        }
    }
}
