/*
 * Serves the version 1 subscription endpoints by passing query parameters to the subscription
 * contract. The subscribe call returns a number. The two lookups turn the contract's result into
 * DTO sequences through ReadToEnumerable.
 */
using System;
using System.Linq;

using Welletec.Plm.AppServer.WebApi.DTO.Subscription;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.Contracts;

using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using Asp.Versioning;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Subscription;

[ApiVersion(ApiVersions.V1)]
[Route(ApiRoutes.Subscription)]
[Tags(Tags.Subscription)]
public class SubscriptionControllerV1 : ApiController
{
    /// <summary>
    /// Protected so the later versions can call the contract directly; unlike the SSO controller,
    /// the constructor does not null-check it.
    /// </summary>
    protected readonly ISubscriptionContract _subscriptionSystem;

    public SubscriptionControllerV1(ISubscriptionContract subscriptionSystem)
    {
        _subscriptionSystem = subscriptionSystem;
    }

    [HttpGet("subscribe")]
    public int Subscribe(int idVersion, int deliveryType, string eventCodes)
    {
        // The contract's result is cast to int before it is returned as the response body.
        return (int)_subscriptionSystem.Subscribe(idVersion, deliveryType, eventCodes);
    }


    [HttpGet("get-subscribes")]
    public ActionResult<GetSubscribesOutputDto> GetSubscribes(int inIdVersion)
    {
        // Passing true selects this listing; version 2 calls the same method with false for its
        // object view.
        var resList = _subscriptionSystem.GetSubscribes(inIdVersion, true).ReadToEnumerable<GetSubscribesOutputDto>().ToList();
        return Ok(resList);
    }

    [HttpGet("get-subscribed-objects")]
    public ActionResult<GetSubscribedObjectsOutputDto> GetSubscribedObjects(bool boOnlyStandart)
    {
        // Unlike the other lookups, the sequence is returned without ToList.
        var resList = _subscriptionSystem.GetSubscribedObjects(boOnlyStandart).ReadToEnumerable<GetSubscribedObjectsOutputDto>();
        return Ok(resList);
    }
}
