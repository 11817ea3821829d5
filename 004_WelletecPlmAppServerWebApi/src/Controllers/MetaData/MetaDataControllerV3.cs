#region + Using Directives
using System;
using System.Linq.Expressions;

using Asp.Versioning;

using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.MetaData;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.DTO.MetaData.GetInfoAboutTypeOutputDtos;
using static Welletec.Plm.AppServer.WebApi.ApiVersions;

using Microsoft.AspNetCore.Mvc;

#endregion

namespace Welletec.Plm.AppServer.WebApi.Controllers.MetaData;

/// <summary>
/// методы работы с метаданными системы
/// </summary>
[Tags(nameof(MetaData))]
[ApiVersion(V3)]
[ApiVersion(V4)]
[ApiVersion(V5)]
public class MetaDataControllerV3 : MetaDataControllerV2 { 

    /// <summary>
    /// конструктор контроллера
    /// </summary>
    /// <param name="metaDataSystem">метод работы с метаданными системы</param>
    public MetaDataControllerV3(IMetaDataContract metaDataSystem) : base(metaDataSystem) { }

    /// <summary>
    /// Метод Get_Attribute_List_2
    /// Получить перечень атрибутов объекта согласно режиму вывода
    /// </summary>
    /// <param name="mode">Режим вывода</param>
    /// <returns>Перечень атрибутов</returns>
    [MapToApiVersion(V3)]
    [MapToApiVersion(V4)]
    [MapToApiVersion(V5)]
    [HttpGet("get-attribute-list-2")]
    public IEnumerable<V3_GetAttributeList2OutputDto> V3_GetAttributeList2(AttributeFilterModes mode) {
        // Unlike the type and attribute endpoints, this one casts the enum and passes it straight
        // through. The numeric value of each AttributeFilterModes member is therefore the mode the
        // backend receives, and renumbering the enum changes the query. No switch stands in front,
        // so any value that binds is forwarded without a 400 check.
        return _metaDataSystem.GetAttributeList2((int)mode).ReadToEnumerable<V3_GetAttributeList2OutputDto>();
    }

    /// <summary>
    /// Метод GetInfoAboutType
    /// Получить информацию о типе согласно режиму вывода
    /// </summary>
    /// <param name="typeName">Имя типа</param>
    /// <param name="mode">Режим вывода</param>
    /// <param name="setAlphaChannel">Установить альфа канал</param>
    [MapToApiVersion(V3)]
    [HttpGet("get-info-about-type")]
    public IActionResult GetInfoAboutType_V3(string typeName, GetInfoAboutTypeOutputModes mode, bool setAlphaChannel = false) {
        // Each arm forwards to a per-mode action that hard-codes its mode number, so this endpoint
        // returns the same result as the matching get-info-about-type-mode-N route. This V3 enum
        // has no member for mode 4. Any value that binds but has no arm here reaches the last arm
        // and gets a 400 whose message carries the numeric value. This action and
        // GetInfoAboutType_V4 share one route and are told apart only by API version, so their
        // version sets must stay disjoint or the route becomes ambiguous.
        return mode switch
        {
                GetInfoAboutTypeOutputModes.States_without_taking_into_access_to_type_and_state => GetInfoAboutTypeMode2_V3(typeName),
                GetInfoAboutTypeOutputModes.States_taking_into_access_to_type_and_state => GetInfoAboutTypeMode3_V3(typeName),
                GetInfoAboutTypeOutputModes.Proxies_where_document_is_being_edited => GetInfoAboutTypeMode6_V3(typeName),
                GetInfoAboutTypeOutputModes.Classes_guide => GetInfoAboutTypeMode9_V3(typeName),
                GetInfoAboutTypeOutputModes.External_attributes => GetInfoAboutTypeMode10_V3(typeName),
                GetInfoAboutTypeOutputModes.Links => GetInfoAboutTypeMode11_V3(typeName, setAlphaChannel),
                GetInfoAboutTypeOutputModes.Attributes_taking_into_possible_overriding => GetInfoAboutTypeMode12_V3(typeName),
                GetInfoAboutTypeOutputModes.Attributes_with_access_level_taking_into_state_including_service => GetInfoAboutTypeMode13_V4(typeName),
                _ => BadRequest($"Режим вывода с номером \"{(int)mode}\" не существует")
        };
    }

    /// <summary>
    /// Метод GetInfoAboutType
    /// Получить информацию о типе согласно режиму вывода
    /// </summary>
    /// <param name="typeName">Имя типа</param>
    /// <param name="mode">Режим вывода</param>
    /// <param name="setAlphaChannel">Установить альфа канал</param>
    [MapToApiVersion(V4)]
    [MapToApiVersion(V5)]
    [HttpGet("get-info-about-type")]
    public IActionResult GetInfoAboutType_V4(string typeName, GetInfoAboutTypeOutputModes_V4 mode, bool setAlphaChannel = false) {
        // Same dispatch as the V3 action, plus mode 4, which this enum has from V4 on.
        // setAlphaChannel is passed only to modes 4 and 11; every other mode ignores it.
        return mode switch
        {
                GetInfoAboutTypeOutputModes_V4.States_without_taking_into_access_to_type_and_state => GetInfoAboutTypeMode2_V3(typeName),
                GetInfoAboutTypeOutputModes_V4.States_taking_into_access_to_type_and_state => GetInfoAboutTypeMode3_V3(typeName),
                GetInfoAboutTypeOutputModes_V4.Types_with_which_object_of_type_connected_any_links_and_any_direction => GetInfoAboutTypeMode4_V4(typeName, setAlphaChannel),
                GetInfoAboutTypeOutputModes_V4.Proxies_where_document_is_being_edited => GetInfoAboutTypeMode6_V3(typeName),
                GetInfoAboutTypeOutputModes_V4.Classes_guide => GetInfoAboutTypeMode9_V3(typeName),
                GetInfoAboutTypeOutputModes_V4.External_attributes => GetInfoAboutTypeMode10_V3(typeName),
                GetInfoAboutTypeOutputModes_V4.Links => GetInfoAboutTypeMode11_V3(typeName, setAlphaChannel),
                GetInfoAboutTypeOutputModes_V4.Attributes_taking_into_possible_overriding => GetInfoAboutTypeMode12_V3(typeName),
                GetInfoAboutTypeOutputModes_V4.Attributes_with_access_level_taking_into_state_including_service => GetInfoAboutTypeMode13_V4(typeName),
                _ => BadRequest($"Режим вывода с номером \"{(int)mode}\" не существует")
        };
    }

    /// <summary>
    /// Метод GetInfoAboutType
    /// Режим вывода 2. Перечень статусов без учета доступа к типу и к статусу
    /// </summary>
    /// <param name="typeName">Имя типа</param>
    [MapToApiVersion(V3)]
    [MapToApiVersion(V4)]
    [MapToApiVersion(V5)]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutTypeMode2OutputDto>), StatusCodes.Status200OK)]
    [HttpGet("get-info-about-type-mode-2")]
    public IActionResult GetInfoAboutTypeMode2_V3(string typeName) {
        // The literal 2 is the backend output mode. It must stay paired with the route suffix and
        // with V3_GetInfoAboutTypeMode2OutputDto, because each mode has its own DTO shape. The
        // other mode endpoints follow the same rule with their own numbers.
        IEnumerable<V3_GetInfoAboutTypeMode2OutputDto> result = _metaDataSystem.GetInfoAboutType(typeName, 2).ReadToEnumerable<V3_GetInfoAboutTypeMode2OutputDto>();

        return Ok(result);
    }

    /// <summary>
    /// Метод GetInfoAboutType
    /// Режим вывода 3. Перечень статусов с учетом доступа к типу и к статусу
    /// </summary>
    /// <param name="typeName">Имя типа</param>
    [MapToApiVersion(V3)]
    [MapToApiVersion(V4)]
    [MapToApiVersion(V5)]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutTypeMode3OutputDto>), StatusCodes.Status200OK)]
    [HttpGet("get-info-about-type-mode-3")]
    public IActionResult GetInfoAboutTypeMode3_V3(string typeName) {
        // Mode 3 takes access to the type and to the state into account, while mode 2 does not, so
        // the same typeName can give a different list here depending on the caller.
        IEnumerable<V3_GetInfoAboutTypeMode3OutputDto> result = _metaDataSystem.GetInfoAboutType(typeName, 3).ReadToEnumerable<V3_GetInfoAboutTypeMode3OutputDto>();

        return Ok(result);
    }

    /// <summary>
    /// Метод GetInfoAboutType
    /// Режим вывода 4. Типы, с которыми данный тип объекта связан любой связью, с любой стороны
    /// </summary>
    /// <param name="typeName">Имя типа</param>
    /// <param name="setAlphaChannel">Установить альфа канал</param>
    [MapToApiVersion(V4)]
    [MapToApiVersion(V5)]
    [ProducesResponseType(typeof(IEnumerable<GetInfoAboutTypeMode4OutputDto>), StatusCodes.Status200OK)]
    [HttpGet("get-info-about-type-mode-4")]
    public IActionResult GetInfoAboutTypeMode4_V4(string typeName, bool setAlphaChannel = false) {
        // The rows are copied into a list first, so the alpha step and the serializer both work on
        // one fixed set of rows. The expression names the property holding the icon bytes,
        // LinkTypeIcon for mode 4, and that is the only property the extension is given.
        List<GetInfoAboutTypeMode4OutputDto> result = _metaDataSystem.GetInfoAboutType(typeName, 4)
                .ReadToEnumerable<GetInfoAboutTypeMode4OutputDto>()
                .ToList();

        // With the flag false, the list goes out with its icon bytes exactly as the backend sent
        // them.
        return Ok(!setAlphaChannel
                    ? result
                    : result.SetAlphaChannel((Expression<Func<GetInfoAboutTypeMode4OutputDto, byte[]>>)(dto => dto.LinkTypeIcon)));
    }

    /// <summary>
    /// Метод GetInfoAboutType
    /// Режим вывода 6. Список проекций, где док-т на редактировании
    /// </summary>
    /// <param name="typeName">Имя типа</param>
    [MapToApiVersion(V3)]
    [MapToApiVersion(V4)]
    [MapToApiVersion(V5)]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutTypeMode6OutputDto>), StatusCodes.Status200OK)]
    [HttpGet("get-info-about-type-mode-6")]
    public IActionResult GetInfoAboutTypeMode6_V3(string typeName) {
        // Mode 6 lists the projections where the document is being edited. An empty result is
        // returned as an empty 200 list, not as a 404.
        IEnumerable<V3_GetInfoAboutTypeMode6OutputDto>? result = _metaDataSystem.GetInfoAboutType(typeName, 6).ReadToEnumerable<V3_GetInfoAboutTypeMode6OutputDto>();

        return Ok(result);
    }

    /// <summary>
    /// Метод GetInfoAboutType
    /// Режим вывода 9. Справочник классов
    /// </summary>
    /// <param name="typeName">Имя типа</param>
    [MapToApiVersion(V3)]
    [MapToApiVersion(V4)]
    [MapToApiVersion(V5)]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutTypeMode9OutputDto>), StatusCodes.Status200OK)]
    [HttpGet("get-info-about-type-mode-9")]
    public IActionResult GetInfoAboutTypeMode9_V3(string typeName) {
        IEnumerable<V3_GetInfoAboutTypeMode9OutputDto> result = _metaDataSystem.GetInfoAboutType(typeName, 9).ReadToEnumerable<V3_GetInfoAboutTypeMode9OutputDto>();

        return Ok(result);
    }

    /// <summary>
    /// Метод GetInfoAboutType
    /// Режим вывода 10. Информация о внешних атрибутах
    /// </summary>
    /// <param name="typeName">Имя типа</param>
    [MapToApiVersion(V3)]
    [MapToApiVersion(V4)]
    [MapToApiVersion(V5)]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutTypeMode10OutputDto>), StatusCodes.Status200OK)]
    [HttpGet("get-info-about-type-mode-10")]
    public IActionResult GetInfoAboutTypeMode10_V3(string typeName) {
        IEnumerable<V3_GetInfoAboutTypeMode10OutputDto> result = _metaDataSystem.GetInfoAboutType(typeName, 10).ReadToEnumerable<V3_GetInfoAboutTypeMode10OutputDto>();

        return Ok(result);
    }

    /// <summary>
    /// Метод GetInfoAboutType
    /// Режим вывода 11. Информация о связях объекта с указанным типом
    /// </summary>
    /// <param name="typeName">Имя типа</param>
    /// <param name="setAlphaChannel">Установить альфа канал</param>
    [MapToApiVersion(V3)]
    [MapToApiVersion(V4)]
    [MapToApiVersion(V5)]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutTypeMode11OutputDto>), StatusCodes.Status200OK)]
    [HttpGet("get-info-about-type-mode-11")]
    public IActionResult GetInfoAboutTypeMode11_V3(string typeName, bool setAlphaChannel = false) {
        var result = _metaDataSystem.GetInfoAboutType(typeName, 11).ReadToEnumerable<V3_GetInfoAboutTypeMode11OutputDto>();
        if (setAlphaChannel) {
            // Only LinkIcon is given to the extension. The variable is reassigned, so the flag
            // decides which sequence Ok serializes.
            result = result.SetAlphaChannel((Expression<Func<V3_GetInfoAboutTypeMode11OutputDto, byte[]>>)(dto => dto.LinkIcon));
        }

        return Ok(result);
    }

    /// <summary>
    /// Метод GetInfoAboutType
    /// Режим вывода 12. Перечень атрибутов с учетом возмодного переопределения
    /// </summary>
    /// <param name="typeName">Имя типа</param>
    [MapToApiVersion(V3)]
    [MapToApiVersion(V4)]
    [MapToApiVersion(V5)]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutTypeMode12OutputDto>), StatusCodes.Status200OK)]
    [HttpGet("get-info-about-type-mode-12")]
    public IActionResult GetInfoAboutTypeMode12_V3(string typeName) {
        IEnumerable<V3_GetInfoAboutTypeMode12OutputDto> result = _metaDataSystem.GetInfoAboutType(typeName, 12).ReadToEnumerable<V3_GetInfoAboutTypeMode12OutputDto>();

        return Ok(result);
    }

    /// <summary>
    /// Метод GetInfoAboutType
    /// Режим вывода 13. Перечень атрибутов с учетом уровня доступа, статуса, служебных атрибутов
    /// </summary>
    /// <param name="typeName">Имя типа</param>
    [MapToApiVersion(V3)]
    [MapToApiVersion(V4)]
    [MapToApiVersion(V5)]
    [ProducesResponseType(typeof(IEnumerable<V4_GetInfoAboutTypeMode13OutputDto>), StatusCodes.Status200OK)]
    [HttpGet("get-info-about-type-mode-13")]
    public IActionResult GetInfoAboutTypeMode13_V4(string typeName) {
        // Although suffixed _V4, this endpoint is mapped to V3 as well, and the V3 dispatcher also
        // reaches it for its last mode.
        IEnumerable<V4_GetInfoAboutTypeMode13OutputDto> result = _metaDataSystem.GetInfoAboutType(typeName, 13).ReadToEnumerable<V4_GetInfoAboutTypeMode13OutputDto>();

        return Ok(result);
    }

    /// <summary>
    /// метод GetTypeList
    /// Получение списка типов
    /// </summary>
    /// <param name="setAlphaChannel">Установить альфа канал</param>
    /// <returns>Список типов</returns>
    [MapToApiVersion(V3)]
    [MapToApiVersion(V4)]
    [MapToApiVersion(V5)]
    [HttpGet("get-type-list")]
    public IEnumerable<V3_GetTypeListOutputDto> V3_GetTypeList(bool setAlphaChannel = false) {
        IEnumerable<V3_GetTypeListOutputDto> result = _metaDataSystem.GetTypeList().ReadToEnumerable<V3_GetTypeListOutputDto>();

        // The sequence is returned directly, so the framework sends it as a 200 response with the
        // DTO named by the return type. When the flag is set, Icon is the property handed to the
        // alpha step; otherwise the rows go out unchanged.
        return setAlphaChannel ? result.SetAlphaChannel((Expression<Func<V3_GetTypeListOutputDto, byte[]>>)(_ => _.Icon)) : result;
    }

    /// <summary>
    /// метод GetLinkAttrForTypes_2
    /// Получить информацию об атрибутах связи родительского типа и дочернего относительно указанного типа-связи согласно режиму вывода
    /// </summary>
    /// <param name="parentType">Имя родительского типа в связи</param>
    /// <param name="childType">Имя дочернего типа в связи</param>
    /// <param name="linkType">Имя типа связи родительского и дочернего типов</param>
    /// <param name="mode">Режим вывода</param>
    /// <returns>Информация об атрибутах связи</returns>
    [MapToApiVersion(V3)]
    [MapToApiVersion(V4)]
    [MapToApiVersion(V5)]
    [HttpGet("get-link-attr-for-types-2")]
    public IActionResult V4_GetLinkAttrForTypes2(string parentType, string childType, string linkType, GetLinkAttrForTypes2OutputModes mode) {
        // Each handler passes its own literal mode number: All sends 0, RegularOnly 1, ServiceOnly
        // 2, AccessLevelRelations 3. Reordering this enum therefore does not change what is sent,
        // only which handler a given query value reaches. Values without an arm get a 400.
        // Although named V4_, this action and its four handlers are mapped to V3 as well.
        return mode switch
        {
                GetLinkAttrForTypes2OutputModes.All => V4_GetLinkAttrForTypes2Mode0(parentType, childType, linkType),
                GetLinkAttrForTypes2OutputModes.RegularOnly => V4_GetLinkAttrForTypes2Mode1(parentType, childType, linkType),
                GetLinkAttrForTypes2OutputModes.ServiceOnly => V4_GetLinkAttrForTypes2Mode2(parentType, childType, linkType),
                GetLinkAttrForTypes2OutputModes.AccessLevelRelations => V4_GetLinkAttrForTypes2Mode3(parentType, childType, linkType),
                _ => BadRequest($"Режим вывода с номером \"{(int)mode}\" не существует")
        };
    }

    /// <summary>
    /// метод GetLinkAttrForTypes_2
    /// Режим вывода 0. Все атрибуты
    /// </summary>
    /// <param name="parentType">Имя родительского типа в связи</param>
    /// <param name="childType">Имя дочернего типа в связи</param>
    /// <param name="linkType">Имя типа связи родительского и дочернего типов</param>
    /// <returns>Информация об атрибутах связи</returns>
    [MapToApiVersion(V3)]
    [MapToApiVersion(V4)]
    [MapToApiVersion(V5)]
    [ProducesResponseType(typeof(IEnumerable<V4_GetLinkAttrForTypes2Mode0OutputDto>), StatusCodes.Status200OK)]
    [HttpGet("get-link-attr-for-types-2-mode-0")]
    public IActionResult V4_GetLinkAttrForTypes2Mode0(string parentType, string childType, string linkType) {
        // The fourth argument is the backend mode, 0 here. Modes 0 to 3 each read into their own
        // DTO type, so a number and a DTO must change together.
        IEnumerable<V4_GetLinkAttrForTypes2Mode0OutputDto>? result = _metaDataSystem.GetLinkAttrForTypes2(parentType, childType, linkType,
                0).ReadToEnumerable<V4_GetLinkAttrForTypes2Mode0OutputDto>();

        return Ok(result);
    }

    /// <summary>
    /// метод GetLinkAttrForTypes_2
    /// Режим вывода 1. Обычные атрибуты
    /// </summary>
    /// <param name="parentType">Имя родительского типа в связи</param>
    /// <param name="childType">Имя дочернего типа в связи</param>
    /// <param name="linkType">Имя типа связи родительского и дочернего типов</param>
    /// <returns>Информация об атрибутах связи</returns>
    [MapToApiVersion(V3)]
    [MapToApiVersion(V4)]
    [MapToApiVersion(V5)]
    [ProducesResponseType(typeof(IEnumerable<V4_GetLinkAttrForTypes2Mode1OutputDto>), StatusCodes.Status200OK)]
    [HttpGet("get-link-attr-for-types-2-mode-1")]
    public IActionResult V4_GetLinkAttrForTypes2Mode1(string parentType, string childType, string linkType) {
        IEnumerable<V4_GetLinkAttrForTypes2Mode1OutputDto>? result = _metaDataSystem.GetLinkAttrForTypes2(parentType, childType, linkType,
                1).ReadToEnumerable<V4_GetLinkAttrForTypes2Mode1OutputDto>();

        return Ok(result);
    }

    /// <summary>
    /// метод GetLinkAttrForTypes_2
    /// Режим вывода 2. Служебные атрибуты
    /// </summary>
    /// <param name="parentType">Имя родительского типа в связи</param>
    /// <param name="childType">Имя дочернего типа в связи</param>
    /// <param name="linkType">Имя типа связи родительского и дочернего типов</param>
    /// <returns>Информация об атрибутах связи</returns>
    [MapToApiVersion(V3)]
    [MapToApiVersion(V4)]
    [MapToApiVersion(V5)]
    [ProducesResponseType(typeof(IEnumerable<V4_GetLinkAttrForTypes2Mode2OutputDto>), StatusCodes.Status200OK)]
    [HttpGet("get-link-attr-for-types-2-mode-2")]
    public IActionResult V4_GetLinkAttrForTypes2Mode2(string parentType, string childType, string linkType) {
        IEnumerable<V4_GetLinkAttrForTypes2Mode2OutputDto>? result = _metaDataSystem.GetLinkAttrForTypes2(parentType, childType, linkType,
                2).ReadToEnumerable<V4_GetLinkAttrForTypes2Mode2OutputDto>();

        return Ok(result);
    }

    /// <summary>
    /// метод GetLinkAttrForTypes_2
    /// Режим вывода 3. Отношения для уровней досупа
    /// </summary>
    /// <param name="parentType">Имя родительского типа в связи</param>
    /// <param name="childType">Имя дочернего типа в связи</param>
    /// <param name="linkType">Имя типа связи родительского и дочернего типов</param>
    /// <returns>Информация об атрибутах связи</returns>
    [MapToApiVersion(V3)]
    [MapToApiVersion(V4)]
    [MapToApiVersion(V5)]
    [ProducesResponseType(typeof(IEnumerable<V4_GetLinkAttrForTypes2Mode3OutputDto>), StatusCodes.Status200OK)]
    [HttpGet("get-link-attr-for-types-2-mode-3")]
    public IActionResult V4_GetLinkAttrForTypes2Mode3(string parentType, string childType, string linkType) {
        IEnumerable<V4_GetLinkAttrForTypes2Mode3OutputDto>? result = _metaDataSystem.GetLinkAttrForTypes2(parentType, childType, linkType,
                3).ReadToEnumerable<V4_GetLinkAttrForTypes2Mode3OutputDto>();

        return Ok(result);
    }

    /// <summary>
    /// Метод GetLinkListEx
    /// Получение перечня разрешенных связей с указанием оборотной стороны
    /// </summary>
    /// <returns>Возвращает список связей</returns>
    [MapToApiVersion(V4)]
    [MapToApiVersion(V5)]
    [ProducesResponseType(typeof(IEnumerable<V4_GetLinkListExOutputDto>), StatusCodes.Status200OK)]
    [HttpGet("get-link-list-ex")]
    public IEnumerable<V4_GetLinkListExOutputDto> V4_GetLinkListEx() {
        // Mapped only to V4 and V5, so V3 has no action on this route. The sequence is returned
        // without an IActionResult, so the framework sends it as a 200 response.
        IEnumerable<V4_GetLinkListExOutputDto> result = _metaDataSystem.GetLinkListEx().ReadToEnumerable<V4_GetLinkListExOutputDto>();

        return result;
    }

    /// <summary>
    /// метод GetInfoAboutAttribute
    /// Получить информацию об атрибуте согласно режиму вывода
    /// </summary>
    /// <param name="name">Имя атрибута</param>
    /// <param name="mode">Режим вывода</param>
    /// <returns>Информация об атрибуте</returns>
    [MapToApiVersion(V4)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [HttpGet("get-info-about-attribute")]
    public IActionResult V4_GetInfoAboutAttribute(string name, GetInfoAboutAttributeOutputModes mode) {
        // Shares the get-info-about-attribute route with GetInfoAboutAttribute_V5. Only V4 maps
        // here and only V5 maps there, so the two must not gain a common version. The handlers
        // send 1 to 4 as literals, whatever the enum's own numeric values are.
        return mode switch
        {
                GetInfoAboutAttributeOutputModes.Attribute_full_info => V4_GetInfoAboutAttributeMode1(name),
                GetInfoAboutAttributeOutputModes.Attribute_measures => V4_GetInfoAboutAttributeMode2(name),
                GetInfoAboutAttributeOutputModes.Attribute_measures_when_override_attribute_in_type => V4_GetInfoAboutAttributeMode3(name),
                GetInfoAboutAttributeOutputModes.Link_attribute_measures_when_override_link_attribute_in_link_between_types => V4_GetInfoAboutAttributeMode4(name),

                _ => BadRequest($"Режим вывода с номером \"{(int)mode}\" не существует")
        };
    }
    /// <summary>
    /// метод GetInfoAboutAttribute
    /// Получить информацию об атрибуте согласно режиму вывода
    /// </summary>
    /// <param name="name">Имя атрибута</param>
    /// <param name="mode">Режим вывода</param>
    /// <returns>Информация об атрибуте</returns>
    [MapToApiVersion(V5)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [HttpGet("get-info-about-attribute")]
    public IActionResult GetInfoAboutAttribute_V5(string name, GetInfoAboutAttributeOutputModes mode) {
        // For V5, mode 1 still goes to the V4-named handler, because that route is mapped to both
        // V4 and V5. Modes 2 to 4 go to the _V5 handlers, which send the same mode numbers as the
        // V4 ones but read into the _V5 DTO types and return a list.
        return mode switch
        {
                GetInfoAboutAttributeOutputModes.Attribute_full_info => V4_GetInfoAboutAttributeMode1(name),
                GetInfoAboutAttributeOutputModes.Attribute_measures => GetInfoAboutAttributeMode2_V5(name),
                GetInfoAboutAttributeOutputModes.Attribute_measures_when_override_attribute_in_type => GetInfoAboutAttributeMode3_V5(name),
                GetInfoAboutAttributeOutputModes.Link_attribute_measures_when_override_link_attribute_in_link_between_types => GetInfoAboutAttributeMode4_V5(name),

                _ => BadRequest($"Режим вывода с номером \"{(int)mode}\" не существует")
        };
    }

    /// <summary>
    /// метод GetInfoAboutAttribute
    /// Режим вывода 1. Полная информация об атрибуте
    /// </summary>
    /// <param name="name">Имя атрибута</param>
    /// <returns>Информация об атрибуте</returns>
    [MapToApiVersion(V4)]
    [MapToApiVersion(V5)]
    [ProducesResponseType(typeof(IEnumerable<V4_GetInfoAboutAttributeMode1OutputDto>), StatusCodes.Status200OK)]
    [HttpGet("get-info-about-attribute-mode-1")]
    public IActionResult V4_GetInfoAboutAttributeMode1(string name) {
        // This handler serves mode 1 for both V4 and V5, so a change to its DTO changes both
        // versions at once.
        IEnumerable<V4_GetInfoAboutAttributeMode1OutputDto>? result = _metaDataSystem.GetInfoAboutAttribute(name, 1).ReadToEnumerable<V4_GetInfoAboutAttributeMode1OutputDto>();

        return Ok(result);
    }

    /// <summary>
    /// метод GetInfoAboutAttribute
    /// Режим вывода 2. Перечень единиц измерения атрибута
    /// </summary>
    /// <param name="name">Имя атрибута</param>
    /// <returns>Информация об атрибуте</returns>
    [MapToApiVersion(V4)]
    [ProducesResponseType(typeof(IEnumerable<V4_GetInfoAboutAttributeMode2OutputDto>), StatusCodes.Status200OK)]
    [HttpGet("get-info-about-attribute-mode-2")]
    public IActionResult V4_GetInfoAboutAttributeMode2(string name) {
        IEnumerable<V4_GetInfoAboutAttributeMode2OutputDto>? result = _metaDataSystem.GetInfoAboutAttribute(name, 2).ReadToEnumerable<V4_GetInfoAboutAttributeMode2OutputDto>();

        return Ok(result);
    }
    /// <summary>
    /// метод GetInfoAboutAttribute
    /// Режим вывода 2. Перечень единиц измерения атрибута
    /// </summary>
    /// <param name="name">Имя атрибута</param>
    /// <returns>Информация об атрибуте</returns>
    [MapToApiVersion(V5)]
    [ProducesResponseType(typeof(IEnumerable<GetInfoAboutAttributeMode2OutputDto_V5>), StatusCodes.Status200OK)]
    [HttpGet("get-info-about-attribute-mode-2")]
    public IActionResult GetInfoAboutAttributeMode2_V5(string name) {
        // ToList gives the response a concrete list. The mode number matches
        // V4_GetInfoAboutAttributeMode2, and only the DTO type differs.
        List<GetInfoAboutAttributeMode2OutputDto_V5>? result = _metaDataSystem.GetInfoAboutAttribute(name, 2).ReadToEnumerable<GetInfoAboutAttributeMode2OutputDto_V5>().ToList();

        return Ok(result);
    }
    /// <summary>
    /// метод GetInfoAboutAttribute
    /// Режим вывода 3. Перечень единиц измерения атрибута с учетом его возможного переопределения
    /// </summary>
    /// <param name="name">Имя атрибута</param>
    /// <returns>Информация об атрибуте</returns>
    [MapToApiVersion(V4)]
    [ProducesResponseType(typeof(IEnumerable<V4_GetInfoAboutAttributeMode3OutputDto>), StatusCodes.Status200OK)]
    [HttpGet("get-info-about-attribute-mode-3")]
    public IActionResult V4_GetInfoAboutAttributeMode3(string name) {
        IEnumerable<V4_GetInfoAboutAttributeMode3OutputDto>? result = _metaDataSystem.GetInfoAboutAttribute(name, 3).ReadToEnumerable<V4_GetInfoAboutAttributeMode3OutputDto>();

        return Ok(result);
    }
    /// <summary>
    /// метод GetInfoAboutAttribute
    /// Режим вывода 3. Перечень единиц измерения атрибута с учетом его возможного переопределения
    /// </summary>
    /// <param name="name">Имя атрибута</param>
    /// <returns>Информация об атрибуте</returns>
    [MapToApiVersion(V5)]
    [ProducesResponseType(typeof(IEnumerable<GetInfoAboutAttributeMode3OutputDto_V5>), StatusCodes.Status200OK)]
    [HttpGet("get-info-about-attribute-mode-3")]
    public IActionResult GetInfoAboutAttributeMode3_V5(string name) {
        // Same mode 3 as V4_GetInfoAboutAttributeMode3, read into the V5 DTO and materialized.
        List<GetInfoAboutAttributeMode3OutputDto_V5>? result = _metaDataSystem.GetInfoAboutAttribute(name, 3).ReadToEnumerable<GetInfoAboutAttributeMode3OutputDto_V5>().ToList();

        return Ok(result);
    }
    /// <summary>
    /// метод GetInfoAboutAttribute
    /// Режим вывода 4. Информация об атрибуте связи, с учетом переопределения атрибута связи в связи для пары узлов
    /// </summary>
    /// <param name="name">Имя атрибута</param>
    /// <returns>Информация об атрибуте</returns>
    [MapToApiVersion(V4)]
    [ProducesResponseType(typeof(IEnumerable<V4_GetInfoAboutAttributeMode4OutputDto>), StatusCodes.Status200OK)]
    [HttpGet("get-info-about-attribute-mode-4")]
    public IActionResult V4_GetInfoAboutAttributeMode4(string name) {
        IEnumerable<V4_GetInfoAboutAttributeMode4OutputDto>? result = _metaDataSystem.GetInfoAboutAttribute(name, 4).ReadToEnumerable<V4_GetInfoAboutAttributeMode4OutputDto>();

        return Ok(result);
    }
    /// <summary>
    /// метод GetInfoAboutAttribute
    /// Режим вывода 4. Информация об атрибуте связи, с учетом переопределения атрибута связи в связи для пары узлов
    /// </summary>
    /// <param name="name">Имя атрибута</param>
    /// <returns>Информация об атрибуте</returns>
    [MapToApiVersion(V5)]
    [ProducesResponseType(typeof(IEnumerable<GetInfoAboutAttributeMode4OutputDto_V5>), StatusCodes.Status200OK)]
    [HttpGet("get-info-about-attribute-mode-4")]
    public IActionResult GetInfoAboutAttributeMode4_V5(string name) {
        // Same mode 4 as V4_GetInfoAboutAttributeMode4, read into the V5 DTO and materialized.
        List<GetInfoAboutAttributeMode4OutputDto_V5>? result = _metaDataSystem.GetInfoAboutAttribute(name, 4).ReadToEnumerable<GetInfoAboutAttributeMode4OutputDto_V5>().ToList();

        return Ok(result);
    }
    /// <summary>
    /// метод GetInfoAboutCurrentUser
    /// Получить информацию о текущем пользователе
    /// </summary>
    /// <returns>Информация о текущем пользователе</returns>
    [MapToApiVersion(V5)]
    [ProducesResponseType<GetInfoAboutCurrentUserOutputDto>(StatusCodes.Status200OK)]
    [HttpGet("current-user")]
    public IActionResult GetInfoAboutCurrentUser() {
        // First throws InvalidOperationException when the backend returns no rows, and any rows
        // after the first are dropped. The response is a single object, not a sequence.
        GetInfoAboutCurrentUserOutputDto result = _metaDataSystem.GetInfoAboutCurrentUser().ReadToEnumerable<GetInfoAboutCurrentUserOutputDto>().First();

        return Ok(result);
    }

    /// <summary>
    /// метод GetMeasureListForLink
    /// Получение списка единиц измерения, которые доступны для конкретной связи
    /// </summary>
    /// <param name="parentType">Имя родительского типа</param>
    /// <param name="childType">Имя дочернего типа</param>
    /// <param name="linkType">Имя типа связи</param>
    /// <returns>Список единиц измерения, которые доступны для конкретной связи</returns>
    [ProducesResponseType(typeof(IEnumerable<GetMeasureListForLinkOutputDto_V5>), StatusCodes.Status200OK)]
    [MapToApiVersion(V5)]
    [HttpGet("get-measure-list-for-link")]
    public ActionResult<IEnumerable<GetMeasureListForLinkOutputDto_V5>> GetMeasureListForLink_V5(string parentType, string childType,
            string linkType) {
        // C# does not convert a value to ActionResult of an interface type implicitly, so the list
        // is wrapped with Ok rather than returned bare. The three names are passed in parent,
        // child, link order, matching the backend call.
        List<GetMeasureListForLinkOutputDto_V5> result = _metaDataSystem
                .GetMeasureListForLink(parentType, childType, linkType)
                .ReadToEnumerable<GetMeasureListForLinkOutputDto_V5>()
                .ToList();

        return Ok(result);
    }
}
