/*
 * Exposes read-only HTTP GET endpoints over PLM metadata: types, attributes, links between types,
 * states, the attributes of link types, and a fixed list of attribute value kinds. Each action
 * asks the injected metadata contract (or the config server contract, for extended types) for a
 * full list and maps it into DTOs with ReadToEnumerable. The by-id routes then scan that list for
 * the first matching Id. DTOs that have an icon pass through SetAlphaChannel on Icon before they
 * are returned. The protected Result-returning helpers at the end turn a missing id or name into a
 * failure with a message, which some actions return as a 404 body.
 */
using System.Linq.Expressions;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.DTO.MetaData;
using Welletec.Plm.AppServer.WebApi.DTO.MetaData.GetInfoAboutTypeOutputDtos;
using Welletec.Plm.AppServer.WebApi.Extensions;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Asp.Versioning;
using Welletec.Plm.AppServer.WebApi.Controllers.MetaDataCustom.Dto;

namespace Welletec.Plm.AppServer.WebApi.Controllers.MetaDataCustom;

[Tags("MetaDataCustom")]
[Route("api/MetaDataCustom")]
[ApiVersion("1.0")]
public class MetaDataCustomControllerV1 : ApiController
{
    /// <summary>
    /// Protected so the version 2 controller, which inherits every action, works through the same
    /// contract; the config contract is private and used only by the extended-types route.
    /// </summary>
    protected readonly IMetaDataContract _metaDataSystem;
    private readonly IConfMetaDataContract _configServer;

    public MetaDataCustomControllerV1(IMetaDataContract metaDataSystem, IConfMetaDataContract configServer)
    {
        _metaDataSystem = metaDataSystem;
        _configServer = configServer;
    }

    [HttpGet]
    [Route("types")]
    public IEnumerable<GetTypeListOutputDto> GetTypes()
    {
        return _metaDataSystem.GetTypeList()
            .ReadToEnumerable<GetTypeListOutputDto>()
            .SetAlphaChannel(dto => dto.Icon);
    }

    [HttpGet]
    [Route("extended-types")]
    public IEnumerable<GetTypeListWithParents> GetExTypes()
    {
        // Unlike the other type routes, this reads from the config server contract and maps into
        // its own DTO shape.
        return _configServer.GetTypes().ReadToEnumerable<GetTypeListWithParents>()
            .SetAlphaChannel(dto => dto.Icon);
    }

    [HttpGet]
    [Route("types/{id:int}")]
    public ActionResult<GetTypeListOutputDto> GetType(int id)
    {
        // Fetches and maps the full type list on every call and takes the first element whose Id
        // matches, so a duplicate Id resolves to the earliest entry; an unmatched id yields a bare
        // 404 with no body.
        var result = _metaDataSystem.GetTypeList()
            .ReadToEnumerable<GetTypeListOutputDto>()
            .FirstOrDefault(dto => dto.Id.Equals(id));

        if (result == null)
            return NotFound();

        return result.SetAlphaChannel(dto => dto.Icon);
    }

    [HttpGet]
    [Route("types/{id:int}/attributes")]
    public ActionResult<IEnumerable<GetInfoAboutTypeMode12OutputDto>> GetAttributesOfType(int id)
    {
        // Resolution goes through GetTypeById, which searches GetTypeListEx rather than
        // GetTypeList, and its 404 carries the failure message as the body.
        var typeResult = GetTypeById(id);
        if (typeResult.IsFailure)
            return NotFound(typeResult.Error);

        // TypeName is asserted non-null; the mode value 12 matches the Mode12 DTO the rows are
        // read into.
        var result = _metaDataSystem.GetInfoAboutType(typeResult.Value.TypeName!, 12)
            .ReadToEnumerable<GetInfoAboutTypeMode12OutputDto>()
            .ToList();
        return Ok(result);
    }

    [HttpGet]
    [Route("types/{id:int}/links")]
    public ActionResult<IEnumerable<GetInfoAboutTypeMode11OutputDto>> GetLinksOfType(int id)
    {
        // Repeats GetType's lookup inline instead of using GetTypeById, so the search runs over
        // GetTypeList and a missing id gives a bare 404.
        var typeResult = _metaDataSystem.GetTypeList()
            .ReadToEnumerable<GetTypeListOutputDto>()
            .FirstOrDefault(dto => dto.Id.Equals(id));
        if (typeResult == null)
            return NotFound();

        // ToList materializes the rows before the implicit conversion to ActionResult; mode 11
        // pairs with the Mode11 DTO.
        return _metaDataSystem.GetInfoAboutType(typeResult.TypeName!, 11)
            .ReadToEnumerable<GetInfoAboutTypeMode11OutputDto>()
            .ToList();
    }

    [HttpGet]
    [Route("attributes")]
    public IEnumerable<GetAttributeList2OutputDto> GetAttributes()
    {
        // Attributes skip the SetAlphaChannel step used for types, links and states.
        return _metaDataSystem.GetAttributeList2(0)
            .ReadToEnumerable<GetAttributeList2OutputDto>();
    }

    [HttpGet]
    [Route("attributes/{id:int}")]
    public ActionResult<GetAttributeList2OutputDto> GetAttribute(int id)
    {
        var result = _metaDataSystem.GetAttributeList2(0)
            .ReadToEnumerable<GetAttributeList2OutputDto>()
            .FirstOrDefault(dto => dto.Id.Equals(id));

        if (result == null)
            return NotFound();

        return result;
    }

    [HttpGet]
    [Route("links")]
    public IEnumerable<GetLinkListOutputDto> GetLinks()
    {
        return _metaDataSystem.GetLinkList()
            .ReadToEnumerable<GetLinkListOutputDto>()
            .SetAlphaChannel(dto => dto.Icon);
    }
        
    [HttpGet]
    [Route("links/{id:int}")]
    public ActionResult<GetLinkListOutputDto> GetLink(int id)
    {
        // SetAlphaChannel runs on the single found item only after the null check, so a missing
        // link never reaches it.
        var result = _metaDataSystem.GetLinkList()
            .ReadToEnumerable<GetLinkListOutputDto>()
            .FirstOrDefault(dto => dto.Id.Equals(id));

        if (result == null)
            return NotFound();

        return result.SetAlphaChannel(dto => dto.Icon);
    }

    [HttpGet]
    [Route("states")]
    public IEnumerable<GetStateListOutputDto> GetStates()
    {
        return _metaDataSystem.GetStateList()
            .ReadToEnumerable<GetStateListOutputDto>()
            .SetAlphaChannel(dto => dto.Icon);

    }
        
    [HttpGet]
    [Route("states/{id:int}")]
    public ActionResult<GetStateListOutputDto> GetState(int id)
    {
        var result = _metaDataSystem.GetStateList()
            .ReadToEnumerable<GetStateListOutputDto>()
            .FirstOrDefault(dto => dto.Id.Equals(id));

        if (result == null)
            return NotFound();

        return result.SetAlphaChannel(dto => dto.Icon);
    }

    [HttpGet]
    [Route("types-links")]
    public IEnumerable<GetTypesLinksOutputDto> GetTypesLinks()
    {
        // Returns the extended link list mapped as type-to-link rows, with no icon step.
        return _metaDataSystem.GetLinkListEx()
            .ReadToEnumerable<GetTypesLinksOutputDto>();
    }

    [HttpGet]
    [Route("types-links/{parentType}:{childType}:{linkType}/attributes")]
    public IEnumerable<GetLinkAttrForTypes2OutputDto> GetAttributesOfLinkType(
        string parentType,
        string childType,
        string linkType)
    {
        // The three values share one path segment separated by colons and go straight to the
        // contract as names; nothing checks that they exist, so an unknown name yields whatever
        // rows the contract returns, not a 404.
        return _metaDataSystem.GetLinkAttrForTypes2(parentType, childType, linkType, 0)
            .ReadToEnumerable<GetLinkAttrForTypes2OutputDto>()
            .ToList();
    }

    [HttpGet]
    [Route("types-links-by-id/{parentId:int}:{childId:int}:{linkId:int}/attributes")]
    public IEnumerable<GetLinkAttrForTypes2OutputDto> GetAttributesOfLinkTypeById(
        int parentId,
        int childId,
        int linkId)
    {
        // Each id is resolved on its own, and one that matches nothing leaves its name null
        // instead of failing the request. Example: parentId 5 found, childId 99 unknown and linkId
        // 3 found make the call (parentName, null, linkName, 0), and the response is whatever rows
        // come back, never a 404.
        string? parentType = null;
        var parentTypeResult = GetTypeById(parentId);
        if (parentTypeResult.IsSuccess)
            parentType = parentTypeResult.Value.TypeName;
        string? childType = null;
        var childTypeResult = GetTypeById(childId);
        if (childTypeResult.IsSuccess)
            childType = childTypeResult.Value.TypeName;
        string? linkType = null;
        var linkResult = GetLinkBetweenTypesById(linkId);
        if (linkResult.IsSuccess)
            linkType = linkResult.Value.Name;

        return _metaDataSystem.GetLinkAttrForTypes2(parentType, childType, linkType, 0)
            .ReadToEnumerable<GetLinkAttrForTypes2OutputDto>()
            .ToList();
    }

    /// <summary>
    /// Static, so one list is shared by every request and by both controller versions; ids run 0 to
    /// 3 and 5 to 9, so attribute-types/4 returns 404.
    /// </summary>
    private static IEnumerable<GetAttributeTypesOutputDto> _attrsTypesCollection =
        new List<GetAttributeTypesOutputDto>
        {
            new GetAttributeTypesOutputDto { Id = 0, Name = "Строка" },
            new GetAttributeTypesOutputDto { Id = 1, Name = "Целое число" },
            new GetAttributeTypesOutputDto { Id = 2, Name = "Действительное число" },
            new GetAttributeTypesOutputDto { Id = 3, Name = "Дата" },
            new GetAttributeTypesOutputDto { Id = 5, Name = "Текст" },
            new GetAttributeTypesOutputDto { Id = 6, Name = "Изображение" },
            new GetAttributeTypesOutputDto { Id = 7, Name = "Ссылка на версию объекта" },
            new GetAttributeTypesOutputDto { Id = 8, Name = "Бинарный" },
            new GetAttributeTypesOutputDto { Id = 9, Name = "Логический" }
        };
        
    [HttpGet]
    [Route("attribute-types")]
    public IEnumerable<GetAttributeTypesOutputDto> GetAttributeTypes()
    {
        return _attrsTypesCollection;
    }

    [HttpGet]
    [Route("attribute-types/{id:int}")]
    public ActionResult<GetAttributeTypesOutputDto> GetAttributeType(int id)
    {
        // Linear scan of the nine fixed entries; the first matching Id wins.
        var result = _attrsTypesCollection.FirstOrDefault(a => a.Id == id);
        if (result == null)
            return NotFound();

        return Ok(result);
    }
        
    /// <summary>
    /// Reads GetTypeListEx, not GetTypeList as GetType does. The failure message embeds the
    /// requested id; callers either return it as a 404 body or, in the by-id link route, ignore it.
    /// </summary>
    protected Result<GetTypeListOutputDto> GetTypeById(int typeId)
    {
        var type = _metaDataSystem.GetTypeListEx()
            .ReadToEnumerable<GetTypeListOutputDto>()
            .FirstOrDefault(dto => dto.Id.Equals(typeId));
        return type == null
            ? Result.Failure<GetTypeListOutputDto>($"Тип с идентификатором \"{typeId}\" не существует")
            : Result.Success(type);
    }

    protected Result<GetTypeListOutputDto> GetTypeByName(string typeName)
    {
        // string.Equals compares ordinally and case-sensitively, so "Part" and "part" count as
        // different names.
        var type = _metaDataSystem.GetTypeListEx()
            .ReadToEnumerable<GetTypeListOutputDto>()
            .FirstOrDefault(dto => dto.TypeName.Equals(typeName));
        return type == null
            ? Result.Failure<GetTypeListOutputDto>($"Тип с именем \"{typeName}\" не существует")
            : Result.Success(type);
    }

    protected Result<GetLinkListOutputDto> GetLinkBetweenTypesById(int linkBetweenTypesId)
    {
        // Searches GetLinkList, the same list the links routes read, and takes the first matching
        // Id.
        var linkBetweenTypes = _metaDataSystem.GetLinkList()
            .ReadToEnumerable<GetLinkListOutputDto>()
            .FirstOrDefault(dto => dto.Id.Equals(linkBetweenTypesId));
        return linkBetweenTypes == null
            ? Result.Failure<GetLinkListOutputDto>($"Связь между типами с идентификатором \"{linkBetweenTypesId}\" не существует")
            : Result.Success(linkBetweenTypes);
    }

    protected Result<GetLinkListOutputDto> GetLinkBetweenTypesByName(string linkBetweenTypesName)
    {
        // Name matching is ordinal and case-sensitive, as in GetTypeByName.
        var linkBetweenTypes = _metaDataSystem.GetLinkList()
            .ReadToEnumerable<GetLinkListOutputDto>()
            .FirstOrDefault(dto => dto.Name.Equals(linkBetweenTypesName));
        return linkBetweenTypes == null
            ? Result.Failure<GetLinkListOutputDto>($"Связь между типами с именем \"{linkBetweenTypesName}\" не существует")
            : Result.Success(linkBetweenTypes);
    }
}
