/*
 * Adds version 5.0 measure endpoints on top of the V1 measure controller under the route
 * api/v{version}/Measure, which serves versions 2.0 to 5.0. Inherited actions answer every listed
 * version, but the actions here are mapped to 5.0 only. Two read actions turn contract results
 * into DTO lists. The set and delete actions change the default measurement unit for an attribute,
 * a link type, an attribute of an object type, or an attribute of a link type. Each delete action
 * calls the same contract setter as its set action, passing a null unit guid, so clearing a
 * default is a set to null.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.DTO.Measure;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Measure;

[ApiVersion("2.0")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
[Route("api/v{version:apiVersion}/Measure")]
[Tags("Measure")]
public class MeasureControllerV2 : MeasureControllerV1
{
    public MeasureControllerV2(
        IMeasuresContract measuresSystem) : base(measuresSystem)
    {
    }

    /// <summary>
    /// Reachable only as version 5.0, for example at api/v5.0/Measure/attributes/12/measures. Other
    /// versions do not route to this action.
    /// </summary>
    [MapToApiVersion("5.0")]
    [HttpGet("attributes/{id:int}/measures")]
    [ProducesResponseType(typeof(IEnumerable<GetAttrEntitysOutputDto_V5>), 200)]
    public ActionResult<IEnumerable<GetAttrEntitysOutputDto_V5>> GetAttrEntitys_V5(int id)
    {
        // ToList reads every row inside the action, so enumeration finishes before Ok hands the
        // list to response serialization.
        var res = _measuresSystem.GetAttrEntitys(id)
            .ReadToEnumerable<GetAttrEntitysOutputDto_V5>().ToList();
        return Ok(res);
    }

    /// <summary>
    /// The three keys share one route segment split by colons. For example,
    /// types-links/3:7:Contains/measures binds parentTypeId 3, childTypeId 7 and linkTypeName
    /// "Contains".
    /// </summary>
    [MapToApiVersion("5.0")]
    [HttpGet("types-links/{parentTypeId:int}:{childTypeId:int}:{linkTypeName}/measures")]
    [ProducesResponseType(typeof(IEnumerable<GetTypeTypeEntitysOutputDto_V5>), 200)]
    public ActionResult<IEnumerable<GetTypeTypeEntitysOutputDto_V5>> GetTypeTypeEntitys_V5(
        int parentTypeId, int childTypeId, [FromRoute] string linkTypeName)
    {
        var res = _measuresSystem.GetTypeTypeEntitys(parentTypeId, childTypeId, linkTypeName)
            .ReadToEnumerable<GetTypeTypeEntitysOutputDto_V5>().ToList();
        return Ok(res);
    }


    /// <summary>
    ///     Установить единицу измерения по умолчанию для атрибута в едином измерении
    /// </summary>
    [MapToApiVersion("5.0")]
    [HttpPut("attributes/{attributeName}/measures/{measureGuid}/default-unit")]
    public IActionResult SetAttrMeasurementDefaultUnit(
        [FromRoute] string attributeName,
        [FromRoute] string measureGuid,
        SetAttrMeasurementDefaultUnitInputDto item)
    {
        // The unit guid comes from the request body, while the attribute and the measure come from
        // the route.
        _measuresSystem.SetAttrMeasurementDefaultUnit(attributeName, measureGuid, item.UnitGuid);
        return Ok();
    }

    /// <summary>
    ///     Удалить единицу измерения по умолчанию для атрибута в едином измерении
    /// </summary>
    [MapToApiVersion("5.0")]
    [HttpDelete("attributes/{attributeName}/measures/{measureGuid}/default-unit")]
    public IActionResult DeleteAttrMeasurementDefaultUnit(
        [FromRoute] string attributeName,
        [FromRoute] string measureGuid)
    {
        // Clears the default by passing null as the unit guid to the same setter the PUT uses.
        _measuresSystem.SetAttrMeasurementDefaultUnit(attributeName, measureGuid, null);
        return Ok();
    }

    /// <summary>
    ///     Установить единицу измерения по умолчанию для типа связи в едином измерении
    /// </summary>
    [MapToApiVersion("5.0")]
    [HttpPut("types-links/{parentTypeName}:{childTypeName}:{linkTypeName}/measures/{measureGuid}/default-unit")]
    public IActionResult SetLinkMeasurementDefaultUnit(
        [FromRoute] string parentTypeName, 
        [FromRoute] string childTypeName,
        [FromRoute] string linkTypeName,
        [FromRoute] string measureGuid,
        SetLinkMeasurementDefaultUnitInputDto item)
    {
        // Link types are addressed here by type names, not by the numeric type ids used in the
        // read route above.
        _measuresSystem.SetLinkMeasurementDefaultUnit(parentTypeName, childTypeName, linkTypeName, measureGuid, item.UnitGuid);
        return Ok();
    }

    /// <summary>
    ///     Удалить единицу измерения по умолчанию для типа связи в едином измерении
    /// </summary>
    [MapToApiVersion("5.0")]
    [HttpDelete("types-links/{parentTypeName}:{childTypeName}:{linkTypeName}/measures/{measureGuid}/default-unit")]
    public IActionResult DeleteLinkMeasurementDefaultUnit(
        [FromRoute] string parentTypeName,
        [FromRoute] string childTypeName,
        [FromRoute] string linkTypeName,
        [FromRoute] string measureGuid)
    {
        // Passing null removes the link type's default unit for the measure.
        _measuresSystem.SetLinkMeasurementDefaultUnit(parentTypeName, childTypeName, linkTypeName, measureGuid, null);
        return Ok();
    }

    /// <summary>
    ///     Устанавливает единицу измерейния по умолчанию для атрибута типа объекта, заменяющую настроенную в едином измерении
    /// </summary>
    [MapToApiVersion("5.0")]
    [HttpPut("types/{typeName}/attributes/{attributeName}/measures/{measureGuid}/default-unit")]
    public IActionResult SetOverrideTypeAndAttributeMeasurementDefaultUnit(
        [FromRoute] string typeName,
        [FromRoute] string attributeName,
        [FromRoute] string measureGuid,
        SetOverrideTypeAndAttributeMeasurementDefaultUnitInputDto item)
    {
        // Sets a default unit for one attribute of one object type. Per the summary, it overrides
        // the default configured for the measure itself.
        _measuresSystem.SetOverrideTypeAndAttributeMeasurementDefaultUnit(typeName, attributeName, measureGuid, item.UnitGuid);
        return Ok();
    }

    /// <summary>
    ///     Удаляет единицу измерейния по умолчанию для атрибута типа объекта, заменяющую настроенную в едином измерении
    /// </summary>
    [MapToApiVersion("5.0")]
    [HttpDelete("types/{typeName}/attributes/{attributeName}/measures/{measureGuid}/default-unit")]
    public IActionResult DeleteOverrideTypeAndAttributeMeasurementDefaultUnit(
        [FromRoute] string typeName,
        [FromRoute] string attributeName,
        [FromRoute] string measureGuid)
    {
        // Passing null removes the object type's override for this attribute and measure.
        _measuresSystem.SetOverrideTypeAndAttributeMeasurementDefaultUnit(typeName, attributeName, measureGuid, null);
        return Ok();
    }

    /// <summary>
    ///     Устанавливает единицу измерейния по умолчанию для атрибута типа связи, заменяющую настроенную в едином измерении
    /// </summary>
    [MapToApiVersion("5.0")]
    [HttpPut("types-links/{typesLinkId:int}/attributes/{attributeName}/measures/{measureGuid}/default-unit")]
    public IActionResult SetOverrideTypesLinkAttrMeasurementDefaultUnit(
        int typesLinkId, 
        [FromRoute] string attributeName,
        [FromRoute] string measureGuid,
        SetOverrideTypesLinkAttrMeasurementDefaultUnitInputDto item)
    {
        // The link type is addressed by its numeric typesLinkId, bound from the route's int
        // segment.
        _measuresSystem.SetOverrideTypesLinkAttrMeasurementDefaultUnit(typesLinkId, attributeName, measureGuid, item.UnitGuid);
        return Ok();
    }

    /// <summary>
    ///     Удаляет единицу измерейния по умолчанию для атрибута типа связи, заменяющую настроенную в едином измерении
    /// </summary>
    [MapToApiVersion("5.0")]
    [HttpDelete("types-links/{typesLinkId:int}/attributes/{attributeName}/measures/{measureGuid}/default-unit")]
    public IActionResult DeleteOverrideTypesLinkAttrMeasurementDefaultUnit(
        int typesLinkId, 
        [FromRoute] string attributeName,
        [FromRoute] string measureGuid)
    {
        // Passing null removes the override for this link type attribute.
        _measuresSystem.SetOverrideTypesLinkAttrMeasurementDefaultUnit(typesLinkId, attributeName, measureGuid, null);
        return Ok();
    }
}
