/*
 * Serves the same DbAdministrator actions as version 1 under a route carrying the version segment,
 * for API versions 2 through 5; it only forwards the contract to the base constructor.
 */
using Welletec.Plm.AppServer.Contracts;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Asp.Versioning;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DbAdministrator;

[Tags("DbAdministrator")]
[Route("api/v{version:apiVersion}/DbAdministrator")]
[ApiVersion(ApiVersions.V2)]
[ApiVersion(ApiVersions.V3)]
[ApiVersion(ApiVersions.V4)]
[ApiVersion(ApiVersions.V5)]
public sealed class DbAdministratorControllerV2 : DbAdministratorControllerV1
{
    public DbAdministratorControllerV2(IDbAdministratorContract adminConnection) : base(adminConnection)
    {

    }
}
