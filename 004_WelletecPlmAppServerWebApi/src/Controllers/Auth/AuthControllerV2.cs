/*
 * Exposes the inherited auth endpoints under a versioned route for API versions 2.0 to 5.0, adding
 * no behaviour of its own.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.Controllers.Auth.Dto;
using Asp.Versioning;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Auth
{
    [Tags("Auth")]
    [Route("api/v{version:apiVersion}/Auth")]
    [ApiVersion("2.0")]
    [ApiVersion("3.0")]
    [ApiVersion("4.0")]
    [ApiVersion("5.0")]
    public sealed class AuthControllerV2 : AuthControllerV1
    {
        public AuthControllerV2(IOrgStructureContract orgStructureSystem, IMetaDataContract metaDataSystem, IMainSystemConnectionContract connection, IAuthenticationSchemeProvider authProvider, IEventHandlerContract eventHandler)
            : base(orgStructureSystem, metaDataSystem, connection, authProvider, eventHandler)
        {
        }
    }
}
