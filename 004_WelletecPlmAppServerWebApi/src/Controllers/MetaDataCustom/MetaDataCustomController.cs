using System.Collections.Generic;
using System.Linq;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.DTO.MetaData;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Controllers.MetaDataCustom.Dto;


namespace Welletec.Plm.AppServer.WebApi.Controllers.MetaDataCustom;

[Route("api/[controller]")]
[ApiController]
[ApiVersion("1.0")]
public class MetaDataCustomController : ApiController
{
    /// <summary>
    /// Runtime metadata source for types, attributes, links and states.
    /// </summary>
    private readonly IMetaDataContract _metaDataSystem;
    /// <summary>
    /// Used only for the extended type list with parent types.
    /// </summary>
    private readonly IConfMetaDataContract _configServer;

    /// <summary>
    /// Fixed list served without a backend call. Ids are not contiguous: 4 is absent, so a request
    /// for attribute-types/4 returns 404. Shared static state, so mutating an entry changes every
    /// later response.
    /// </summary>
    private static IEnumerable<GetAttributeTypesOutputDto> _attrsTypesCollection =
    [
        new GetAttributeTypesOutputDto
        {
            Id = 0,
            Name = "Строка"
        },
        new GetAttributeTypesOutputDto
        {
            Id = 1,
            Name = "Целое число"
        },
        new GetAttributeTypesOutputDto
        {
            Id = 2,
            Name = "Действительное число"
        },
        new GetAttributeTypesOutputDto
        {
            Id = 3,
            Name = "Дата"
        },
        new GetAttributeTypesOutputDto
        {
            Id = 5,
            Name = "Текст"
        },
        new GetAttributeTypesOutputDto
        {
            Id = 6,
            Name = "Изображение"
        },
        new GetAttributeTypesOutputDto
        {
            Id = 7,
            Name = "Ссылка на версию объекта"
        }
    ];

    public MetaDataCustomController(IMetaDataContract metaDataSystem, IConfMetaDataContract configServer)
    {
        _metaDataSystem = metaDataSystem;
        _configServer = configServer;
    }

    #region Класс
    /// <summary>
    /// Получает упрощенный список типов без ctype
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("types")]
    public IEnumerable<GetTypeListOutputDto> GetTypes() => 
        _metaDataSystem.GetTypeList().ReadToEnumerable<GetTypeListOutputDto>()
            .SetAlphaChannel(dto => dto.Icon);

    /// <summary>
    /// Получает расширенный список типов с указанием родительских типов (если таковые имеются).
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("extended-types")]
    public IEnumerable<GetTypeListWithParents> GetExTypes() =>
        _configServer.GetTypes().ReadToEnumerable<GetTypeListWithParents>()
            .SetAlphaChannel(dto => dto.Icon);

    /// <summary>
    /// Получает тип по его идентификатору
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("types/{id:int}")]
    public ActionResult<GetTypeListOutputDto> GetType(int id)
    {
        // Reads and maps the whole type list on every request, then picks the first match; with
        // duplicate ids only the first is returned.
        var attribute = _metaDataSystem.GetTypeList()
            .ReadToEnumerable<GetTypeListOutputDto>().FirstOrDefault(dto => dto.Id.Equals(id));

        if (attribute == null)
            return NotFound();

        // The icon alpha adjustment is applied only to the found item, after the null check, so a
        // 404 never touches it.
        return attribute.SetAlphaChannel(dto => dto.Icon);
    }

    /// <summary>
    /// Получает информацию об атрибутах обьекта
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    [HttpGet]
    [Route("types/{id:int}/attributes")]
    public ActionResult<IEnumerable<GetInfoAboutTypeMode12OutputDto>> GetAttributesOfType(int id)
    {
        // Looks up through GetTypeListEx, unlike the other type routes, which use GetTypeList; an
        // id present only in one list gives different results across routes.
        var type = _metaDataSystem.GetTypeListEx()
            .ReadToEnumerable<GetTypeListOutputDto>().FirstOrDefault(dto => dto.Id.Equals(id));
        
        if (type == null)
            return NotFound($"Тип с Id = {id} не существует!");
        
        // Mode 12 requests the attribute layout for the type name; the sibling links route asks
        // for mode 11 on the same name.
        return _metaDataSystem.GetInfoAboutType(type.TypeName, 12)
            .ReadToEnumerable<GetInfoAboutTypeMode12OutputDto>()
            .ToList();
    }
    #endregion
    #region Связь
    /// <summary>
    /// Получает информацию об атрибутах строки связей
    /// </summary>
    /// <param name="id">Идентификатор связи, для которой ищутся атрибуты</param>
    /// <returns></returns>
    [HttpGet]
    [Route("types/{id:int}/links")]
    public ActionResult<IEnumerable<GetInfoAboutTypeMode11OutputDto>> GetLinksOfType(int id)
    {
        // Resolves the id through the plain type list; an unknown id returns 404 before the mode
        // 11 query runs.
        var type = _metaDataSystem.GetTypeList()
            .ReadToEnumerable<GetTypeListOutputDto>().FirstOrDefault(dto => dto.Id.Equals(id));

        if (type == null)
            return NotFound();

        // ToList runs the query before the result leaves the action.
        return _metaDataSystem.GetInfoAboutType(type.TypeName, 11)
            .ReadToEnumerable<GetInfoAboutTypeMode11OutputDto>()
            .ToList();
    }
    #endregion
    #region Атрибуты
    /// <summary>
    /// Получает список атрибутов
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("attributes")]
    public IEnumerable<GetAttributeList2OutputDto> GetAttributes() =>
        _metaDataSystem.GetAttributeList2(0)
            .ReadToEnumerable<GetAttributeList2OutputDto>();

    /// <summary>
    /// Получает атрибут по его идентификатору
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("attributes/{id:int}")]
    public ActionResult<GetAttributeList2OutputDto> GetAttribute(int id)
    {
        // The attribute list is requested with argument 0, matching the list route, so single and
        // list lookups see the same set.
        var attribute = _metaDataSystem.GetAttributeList2(0).ReadToEnumerable<GetAttributeList2OutputDto>()
            .FirstOrDefault(dto => dto.Id.Equals(id));

        if (attribute == null)
            return NotFound();

        return attribute;
    }
    #endregion
    #region Связи
    /// <summary>
    /// Получает список типов связей
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("links")]
    public IEnumerable<GetLinkListOutputDto> GetLinks() =>
        _metaDataSystem.GetLinkList()
            .ReadToEnumerable<GetLinkListOutputDto>()
            .SetAlphaChannel(dto => dto.Icon);

    /// <summary>
    /// Получает тип связи по его идентификатору
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("links/{id:int}")]
    public ActionResult<GetLinkListOutputDto> GetLink(int id)
    {
        // Same pattern as the type lookup: full list, first match by id, 404 on none.
        var attribute = _metaDataSystem.GetLinkList()
            .ReadToEnumerable<GetLinkListOutputDto>().FirstOrDefault(dto => dto.Id.Equals(id));

        if (attribute == null)
            return NotFound();

        return attribute.SetAlphaChannel(dto => dto.Icon);
    }
    #endregion
    /// <summary>
    /// Получает список состояний объектов системы
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("states")]
    public IEnumerable<GetStateListOutputDto> GetStates() =>
        _metaDataSystem.GetStateList()
            .ReadToEnumerable<GetStateListOutputDto>()
            .SetAlphaChannel(dto => dto.Icon);

    /// <summary>
    /// Получает состояние по его идентификатору
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("states/{id:int}")]
    public ActionResult<GetStateListOutputDto> GetState(int id)
    {
        // States follow the same lookup-then-alpha order as types and links.
        var attribute = _metaDataSystem.GetStateList()
            .ReadToEnumerable<GetStateListOutputDto>().FirstOrDefault(dto => dto.Id.Equals(id));

        if (attribute == null)
            return NotFound();

        return attribute.SetAlphaChannel(dto => dto.Icon);
    }

    /// <summary>
    /// Список связей между типами объектов, в результате возвращается идентификатор типа 1, идентификатор типа 2, идентификатор связи
    /// отсортированной по типу 1
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("types-links")]
    public IEnumerable<GetTypesLinksOutputDto> GetTypesLinks() =>
        _metaDataSystem.GetLinkListEx().ReadToEnumerable<GetTypesLinksOutputDto>();

    /// <summary>
    /// Информация об атрибутах на строке связи
    /// </summary>
    /// <param name="parentType">Тип родительского объекта</param>
    /// <param name="childType">Тип дочернего объекта</param>
    /// <param name="linkType">Тип связи</param>
    /// <returns></returns>
    [HttpGet]
    [Route("types-links/{parentType}:{childType}:{linkType}/attributes")]
    public IEnumerable<GetLinkAttrForTypes2OutputDto> GetAttributesOfLinkType(string parentType, string childType,
        string linkType) =>
        _metaDataSystem.GetLinkAttrForTypes2(parentType, childType, linkType, 0)
            .ReadToEnumerable<GetLinkAttrForTypes2OutputDto>().ToList();

    /// <summary>
    /// Информация об атрибутах на строке связи
    /// </summary>
    /// <param name="parentId">Id типа родительского объекта</param>
    /// <param name="childId">Id типа дочернего объекта</param>
    /// <param name="linkId">Id типа связи</param>
    /// <returns></returns>
    [HttpGet]
    [Route("types-links-by-id/{parentId:int}:{childId:int}:{linkId:int}/attributes")]
    public IEnumerable<GetLinkAttrForTypes2OutputDto> GetAttributesOfLinkTypeById(int parentId, int childId,
        int linkId)
    {
        // Materialized because it is searched twice below; the link list is searched once and
        // stays lazy.
        var types = _metaDataSystem.GetTypeList().ReadToEnumerable<GetTypeListOutputDto>().ToList();
        var links = _metaDataSystem.GetLinkList().ReadToEnumerable<GetLinkListOutputDto>();

        // A missing id yields null here rather than NotFound, so the lookup below is called with
        // null names instead of failing early.
        var parentType = types.FirstOrDefault(dto => dto.Id.Equals(parentId))?.TypeName;
        var childType = types.FirstOrDefault(dto => dto.Id.Equals(childId))?.TypeName;
        // The link is matched by its Name, while types are matched by TypeName.
        var link = links.FirstOrDefault(dto => dto.Id.Equals(linkId))?.Name;

        // Argument 0 matches the string-based types-links route, so both routes query the same way
        // once names are resolved.
        return _metaDataSystem.GetLinkAttrForTypes2(parentType, childType, link, 0)
            .ReadToEnumerable<GetLinkAttrForTypes2OutputDto>().ToList();
    }

    /// <summary>
    /// Получает список типов атрибутов карточки ИД
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("attribute-types")]
    public IEnumerable<GetAttributeTypesOutputDto> GetAttributeTypes() => _attrsTypesCollection;

    /// <summary>
    /// Получает тип атрибута карточки ИД по его идентификатору
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("attribute-types/{id:int}")]
    public ActionResult<GetAttributeTypesOutputDto> GetAttributeType(int id)
    {
        // Linear scan over seven entries; fine for a fixed list.
        var attrType = _attrsTypesCollection.FirstOrDefault(a => a.Id == id);
        
        if (attrType == null)
            return NotFound();

        // Wrapped explicitly in Ok, whereas the other single-item routes rely on implicit
        // conversion; both produce a 200 response.
        return Ok(attrType);
    }
}
