using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.Subscription;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;

/// <summary>
/// Операции для подписки на события
/// </summary>
[ApiController]
[Route("api/[controller]")]
[ApiVersion("1.0")]
public class SubscriptionController : ApiController
{
    private readonly ISubscriptionContract _subscriptionSystem;

    /// <summary>
    /// Конструктор контроллера
    /// </summary>
    /// <param name="subscriptionSystem"></param>
    public SubscriptionController(ISubscriptionContract subscriptionSystem)
    {
        _subscriptionSystem = subscriptionSystem;
    }

    /// <summary>
    /// P4712
    /// Выполняет подписку на заданные события объекта
    /// </summary>
    /// <param name="idVersion"></param>
    /// <param name="deliveryType"></param>
    /// <param name="eventCodes"></param>
    /// <returns></returns>
    [HttpGet("subscribe")]
    public int Subscribe(int idVersion, int deliveryType, string eventCodes)
    {
        // The contract result is cast to int for the response; a value outside int range would not
        // survive the cast unchanged.
        return (int)_subscriptionSystem.Subscribe(idVersion, deliveryType, eventCodes);
    }

    /// <summary>
    /// P4751
    /// Возвращает информацию о подписках
    /// </summary>
    /// <param name="inIdVersion"></param>
    /// <param name="boOnlyStandart"></param>
    /// <returns></returns>
    [HttpGet("get-subscribes")]
    public ActionResult<GetSubscribesOutputDto> GetSubscribes(int inIdVersion, bool boOnlyStandart)
    {
        // Not materialized, so the data is read while the response is written, not here.
        var outputDto = _subscriptionSystem
            .GetSubscribes(inIdVersion, boOnlyStandart)
            .ReadToEnumerable<GetSubscribesOutputDto>();

        return Ok(outputDto);
    }

    /// <summary>
    /// P4752
    /// Возвращает информацию о подписавшихся объектах
    /// </summary>
    /// <param name="boOnlyStandart"></param>
    /// <returns></returns>
    [HttpGet("get-subscribed-objects")]
    public ActionResult<GetSubscribedObjectsOutputDto> GetSubscribedObjects(bool boOnlyStandart)
    {
        // Same lazy reading as GetSubscribes.
        var outputDto = _subscriptionSystem
            .GetSubscribedObjects(boOnlyStandart)
            .ReadToEnumerable<GetSubscribedObjectsOutputDto>();

        return Ok(outputDto);
    }
}
