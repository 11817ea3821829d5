/*
 * Publishes the base user-set controller's actions for API version 2 under api/v{version}/UserSet;
 * the constructor only forwards its contract.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion(Constants.VersionV2)]
public sealed class UserSetController : ServiceContracts.UserSetController
{
    public UserSetController(IUserSetContract userSetSystem) : base(userSetSystem)
    {
    }
}
