/*
 * Exposes the base user-property controller under the version 2 route, adds no actions, and
 * forwards the user-property contract to the base.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion(Constants.VersionV2)]
public sealed class UserPropertyController : ServiceContracts.UserPropertyController
{
    public UserPropertyController(IUserPropertyContract userPropertySystem) : base(userPropertySystem)
    {
    }
}
