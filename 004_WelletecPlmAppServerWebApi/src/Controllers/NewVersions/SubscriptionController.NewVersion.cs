/*
 * Re-exposes the base subscription controller for API version 2 under api/v{version}/Subscription
 * and forwards its contract to the base unchanged.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion(Constants.VersionV2)]
public sealed class SubscriptionController : ServiceContracts.SubscriptionController
{
    public SubscriptionController(ISubscriptionContract subscriptionSystem) : base(subscriptionSystem)
    {
    }
}
