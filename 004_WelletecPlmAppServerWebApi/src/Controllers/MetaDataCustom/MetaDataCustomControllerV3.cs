/*
 * Serves API versions 3.0–5.0 and builds on MetaDataCustomControllerV2, passing both contracts to
 * its constructor. It adds read-only endpoints for the attributes of a type and of a link between
 * two types. Each action first checks that every referenced type or link exists, using lookup
 * helpers that return a Result. A failed lookup ends the request with 404 and the failure's Error
 * text. Otherwise the action queries the metadata contract by name and returns the rows as a list.
 */
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.Common.Mapping;
using CSharpFunctionalExtensions;

using Welletec.Plm.AppServer.WebApi.Controllers.MetaDataCustom.Dto;
using Welletec.Plm.AppServer.WebApi.DTO.MetaData;
using Welletec.Plm.AppServer.WebApi.DTO.MetaData.GetInfoAboutTypeOutputDtos;
using Welletec.Plm.AppServer.WebApi.Extensions;

using Asp.Versioning;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.MetaDataCustom;

/// <summary>
/// Each action below maps to all three versions too, so it has the same route and behaviour in 3.0,
/// 4.0 and 5.0.
/// </summary>
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
[Tags("MetaDataCustom")]
public class MetaDataCustomControllerV3(
	IMetaDataContract metaDataSystem,
	IConfMetaDataContract configServer) : MetaDataCustomControllerV2(metaDataSystem, configServer)
{
	/// <summary>
	/// Получение атрибутов типа
	/// </summary>
	/// <param name="id">Идентификатор типа</param>
	[ProducesResponseType<IEnumerable<V3_GetInfoAboutTypeMode12OutputDto>>(StatusCodes.Status200OK)]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[MapToApiVersion("3.0")]
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[HttpGet("types/{id:int}/attributes")]
	public ActionResult<IEnumerable<V3_GetInfoAboutTypeMode12OutputDto>> V3_GetAttributesOfType(int id)
	{
		// GetInfoAboutType takes a type name, so the id is resolved first, and the TypeName from
		// the result is used below.
		var typeResult = GetTypeById(id);

		if (typeResult.IsFailure)
		{
			// The Error string becomes the 404 body, which matches the declared string response
			// for that status.
			return NotFound(typeResult.Error);
		}

		// The mode argument 12 selects the query whose rows fit
		// V3_GetInfoAboutTypeMode12OutputDto, and ToList reads every row before the 200 response
		// is built.
		var attributes = _metaDataSystem.GetInfoAboutType(typeResult.Value.TypeName, 12)
			.ReadToEnumerable<V3_GetInfoAboutTypeMode12OutputDto>()
			.ToList();

		return Ok(attributes);
	}
	
	/// <summary>
	/// Выдать атрибуты связи между типами по наименованию типов и связи
	/// </summary>
	/// <param name="parentTypeName">Наименование родительского типа</param>
	/// <param name="childTypeName">Наименование дочернего типа</param>
	/// <param name="linkTypeName">Наименование связи</param>
	[ProducesResponseType<IEnumerable<V3_GetLinkAttrForTypes2OutputDto>>(StatusCodes.Status200OK)]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[MapToApiVersion("3.0")]
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[HttpGet("types-links/{parentTypeName}:{childTypeName}:{linkTypeName}/attributes")]
	public ActionResult<IEnumerable<V3_GetLinkAttrForTypes2OutputDto>> V3_GetAttributesOfLinkType(
		[FromRoute] string parentTypeName, 
		[FromRoute] string childTypeName,
		[FromRoute] string linkTypeName)
	{
		// The checks run in the order parent, child, link. Only the first failure is reported, so
		// if both the parent and child are missing, the 404 names only the parent.
		var parentTypeResult = GetTypeByName(parentTypeName);
		
		if (parentTypeResult.IsFailure)
		{
			return NotFound(parentTypeResult.Error);
		}
		
		var childTypeResult = GetTypeByName(childTypeName);
		
		if (childTypeResult.IsFailure)
		{
			return NotFound(childTypeResult.Error);
		}
		
		var linkTypeResult = GetLinkBetweenTypesByName(linkTypeName);
		
		if (linkTypeResult.IsFailure)
		{
			return NotFound(linkTypeResult.Error);
		}

		// The preset number is fixed at 0, the same value the by-id action passes.
		var presetNumber = 0;
		// The route names are passed through unchanged, since the lookups above only confirm that
		// they exist.
		var result = _metaDataSystem.GetLinkAttrForTypes2(parentTypeName, childTypeName, linkTypeName, presetNumber)
			.ReadToEnumerable<V3_GetLinkAttrForTypes2OutputDto>()
			.ToList();

		return Ok(result);
	}

	/// <summary>
	/// Выдать атрибуты связи между типами по идентификаторам типов и связи
	/// </summary>
	/// <param name="parentTypeId">Идентификатор родительского типа</param>
	/// <param name="childTypeId">Идентификатор дочернего типа</param>
	/// <param name="linkTypeId">Идентификатор связи</param>
	[ProducesResponseType<IEnumerable<V3_GetLinkAttrForTypes2OutputDto>>(StatusCodes.Status200OK)]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[MapToApiVersion("3.0")]
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[HttpGet("types-links-by-id/{parentTypeId:int}:{childTypeId:int}:{linkTypeId:int}/attributes")]
	public ActionResult<IEnumerable<V3_GetLinkAttrForTypes2OutputDto>> V3_GetAttributesOfLinkTypeById(
		int parentTypeId, 
		int childTypeId,
		int linkTypeId)
	{
		// Same order as the by-name action: parent, then child, then link, each stopping at the
		// first missing id.
		var parentTypeResult = GetTypeById(parentTypeId);
		
		if (parentTypeResult.IsFailure)
		{
			return NotFound(parentTypeResult.Error);
		}
		
		var childTypeResult = GetTypeById(childTypeId);
		
		if (childTypeResult.IsFailure)
		{
			return NotFound(childTypeResult.Error);
		}
		
		var linkTypeResult = GetLinkBetweenTypesById(linkTypeId);
		
		if (linkTypeResult.IsFailure)
		{
			return NotFound(linkTypeResult.Error);
		}

		var presetNumber = 0;
		// GetLinkAttrForTypes2 takes names, so the resolved names are passed here: TypeName for
		// the two types and Name for the link.
		var result = _metaDataSystem.GetLinkAttrForTypes2(parentTypeResult.Value.TypeName, childTypeResult.Value.TypeName, linkTypeResult.Value.Name, presetNumber)
			.ReadToEnumerable<V3_GetLinkAttrForTypes2OutputDto>()
			.ToList();

		// If no attributes match, the response is still 200, with an empty list.
		return Ok(result);
	}
}
