/*
 * Exposes every action of the V1 connection controller unchanged under the versioned route
 * api/v{version}/MainSystemConnection for API versions 2.0 to 5.0, passing the connection contract
 * to the base constructor.
 */
using Welletec.Plm.AppServer.Contracts;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.MainSystemConnection;

[ApiVersion("2.0")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
[Route("api/v{version:apiVersion}/MainSystemConnection")]
[Tags("MainSystemConnection")]
public class MainSystemConnectionControllerV2 : MainSystemConnectionControllerV1
{
    public MainSystemConnectionControllerV2(IMainSystemConnectionContract mainSystemConnection)
        : base(mainSystemConnection)
    {
    }
}
