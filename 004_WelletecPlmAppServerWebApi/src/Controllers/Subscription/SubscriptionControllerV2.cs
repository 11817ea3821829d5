/*
 * Serves versions 2 through 5 of the subscription endpoints. It inherits every version 1 action
 * and adds an object-subscription lookup keyed by a route parameter. It also adds a notifications
 * endpoint that only version 5 exposes.
 */
using System.Collections.Generic;
using System.Linq;

using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.Subscription;
using Welletec.Plm.AppServer.WebApi.Extensions;

using Asp.Versioning;

using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Subscription;

[ApiVersion(ApiVersions.V2)]
[ApiVersion(ApiVersions.V3)]
[ApiVersion(ApiVersions.V4)]
[ApiVersion(ApiVersions.V5)]
[Route(ApiRoutes.VSubscription)]
[Tags(Tags.Subscription)]
public class SubscriptionControllerV2 : SubscriptionControllerV1
{
    public SubscriptionControllerV2(ISubscriptionContract subscriptionSystem) : base(subscriptionSystem)
    {
    }

    /// <summary>
    /// The int constraint means a non-numeric segment does not match this action.
    /// </summary>
    [HttpGet("objects/{versionId:int}")]
    [ProducesResponseType(typeof(IEnumerable<ObjectSubscribeOutputDto>), 200)]

    public ActionResult<IEnumerable<ObjectSubscribeOutputDto>> GetObjectSubscribes(int versionId)
    {
        // Same contract call as get-subscribes but with false as the second argument, and the rows
        // are read into a different DTO.
        var resList = _subscriptionSystem.GetSubscribes(versionId, false).ReadToEnumerable<ObjectSubscribeOutputDto>().ToList();
        return Ok(resList);
    }

    /// <summary>
    /// MapToApiVersion limits this action to version 5, so requests under versions 2 to 4 are not
    /// routed to it.
    /// </summary>
    [MapToApiVersion(ApiVersions.V5)]
    [HttpGet("notifications")]
    [ProducesResponseType(typeof(IEnumerable<GetNotifiesOutputDto>), 200)]
    public ActionResult<IEnumerable<GetNotifiesOutputDto>> GetNotifies(int deliveryType, bool isClearNotifies)
    {
        // isClearNotifies is passed straight through; the controller itself does not change
        // notifications.
        var resList = _subscriptionSystem.GetNotifies(deliveryType, isClearNotifies).ReadToEnumerable<GetNotifiesOutputDto>().ToList();
        return Ok(resList);
    }
}
