using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.MetaData;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;

/// <summary>
/// Контроллер с операциями контракта <see cref="IMetaDataContract"/>
/// </summary>
[Route("api/[controller]")]
[ApiController]
[ApiVersion("1.0")]
public class MetaDataController : ApiController
{
    private readonly IMetaDataContract _metaDataSystem;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="metaDataSystem">Система.</param>
    public MetaDataController(IMetaDataContract metaDataSystem)
    {
        _metaDataSystem = metaDataSystem;
    }

    /// <summary>
    /// Получить информацию об использовании атрибута.
    /// </summary>
    /// <param name="attributeName">Имя атрибута</param>
    /// <param name="mode">1 - Информация об использовании атрибута (базовая информация). 2 - Информация об использовании атрибута.</param>
    /// <returns>Ряды данных соответствующие параметру mode получаемых процедур.</returns>
    [HttpGet("get-info-about-attribute")]
    public IActionResult GetInfoAboutAttribute(string attributeName, int mode)
    {
        // Only modes 1 and 2 are mapped. Any other value, including 0 when the query omits mode
        // and the int keeps its default, gets 400 Bad Request before the contract is called.
        switch (mode)
        {
            case 1:
                // Mode 1 and mode 2 rows are read into different DTOs. The mode number passed to
                // the contract and the DTO type must stay paired, or the rows will be mapped
                // against the wrong shape.
                return GetInfoAboutAttributeMode1(attributeName);
            case 2:
                return GetInfoAboutAttributeMode2(attributeName);
            default:
                return BadRequest();
        }
    }

    /// <summary>
    /// Получить информацию об использовании атрибута только для режима 1.
    /// </summary>
    /// <param name="attributeName">Имя атрибута.</param>
    /// <returns>Ряды данных соответствующие параметру mode получаемых процедур.</returns>
    [HttpGet("get-info-about-attribute-mode-1")]
    public IActionResult GetInfoAboutAttributeMode1(string attributeName)
    {
        // The literal 1 must match GetInfoAboutAttributeMode1OutputDto. The dispatcher relies on
        // this action to produce the mode 1 shape.
        var resultMode1 = _metaDataSystem.GetInfoAboutAttribute(attributeName, 1);
        return Ok(resultMode1.ReadToEnumerable<GetInfoAboutAttributeMode1OutputDto>());
    }

    /// <summary>
    /// Получить информацию об использовании атрибута только для режима 2.
    /// </summary>
    /// <param name="attributeName">Имя атрибута.</param>
    /// <returns>Ряды данных соответствующие параметру mode получаемых процедур.</returns>
    [HttpGet("get-info-about-attribute-mode-2")]
    public IActionResult GetInfoAboutAttributeMode2(string attributeName)
    {
        var resultMode2 = _metaDataSystem.GetInfoAboutAttribute(attributeName, 2);
        return Ok(resultMode2.ReadToEnumerable<GetInfoAboutAttributeMode2OutputDto>());
    }

    /// <summary>
    /// Получить информацию о текущей базе.
    /// </summary>
    /// <param name="mode">Режим получения информации.</param>
    /// <returns>Информация о текущей базе в режиме, соответствующем параметру mode.</returns>
    [HttpGet("get-info-about-current-base")]
    public IActionResult GetInfoAboutCurrentBase(int mode)
    {
        // The accepted modes are 1 to 12, 21, 51 and 61. Each one maps to its own DTO type. Any
        // other number, including an omitted mode that binds as 0, gets 400 Bad Request without a
        // call to the contract. A new mode needs both a case here and a per-mode action.
        switch (mode)
        {
            case 1:
                return GetInfoAboutCurrentBaseMode1();
            case 2:
                return GetInfoAboutCurrentBaseMode2();
            case 3:
                return GetInfoAboutCurrentBaseMode3();
            case 4:
                return GetInfoAboutCurrentBaseMode4();
            case 5:
                return GetInfoAboutCurrentBaseMode5();
            case 6:
                return GetInfoAboutCurrentBaseMode6();
            case 7:
                return GetInfoAboutCurrentBaseMode7();
            case 8:
                return GetInfoAboutCurrentBaseMode8();
            case 9:
                return GetInfoAboutCurrentBaseMode9();
            case 10:
                return GetInfoAboutCurrentBaseMode10();
            case 11:
                return GetInfoAboutCurrentBaseMode11();
            case 12:
                return GetInfoAboutCurrentBaseMode12();
            case 21:
                return GetInfoAboutCurrentBaseMode21();
            case 51:
                return GetInfoAboutCurrentBaseMode51();
            case 61:
                return GetInfoAboutCurrentBaseMode61();
            default:
                return BadRequest();
        }
    }

    /// <summary>
    /// Получить информацию о текущей базе.
    /// </summary>
    /// <returns>Информация о текущей базе.</returns>
    [TestCoverage]
    [HttpGet("get-info-about-current-base-mode-1")]
    public IActionResult GetInfoAboutCurrentBaseMode1()
    {
        // Each per-mode action hard-codes its mode number next to the matching DTO. The route
        // suffix, the literal and the DTO name all have to change together.
        var resultMode1 = _metaDataSystem.GetInfoAboutCurrentBase(1);
        return Ok(resultMode1.ReadToEnumerable<CurrentBaseInfoMode1outputDto>());
    }

    /// <summary>
    /// Получить информацию о текущей базе.
    /// </summary>
    /// <returns>Информация о текущей базе.</returns>
    [TestCoverage]
    [HttpGet("get-info-about-current-base-mode-2")]
    public IActionResult GetInfoAboutCurrentBaseMode2()
    {
        var resultMode2 = _metaDataSystem.GetInfoAboutCurrentBase(2);
        return Ok(resultMode2.ReadToEnumerable<CurrentBaseInfoMode2outputDto>());
    }

    /// <summary>
    /// Получить информацию о текущей базе.
    /// </summary>
    /// <returns>Информация о текущей базе.</returns>
    [TestCoverage]
    [HttpGet("get-info-about-current-base-mode-3")]
    public IActionResult GetInfoAboutCurrentBaseMode3()
    {
        var resultMode3 = _metaDataSystem.GetInfoAboutCurrentBase(3);
        return Ok(resultMode3.ReadToEnumerable<CurrentBaseInfoMode3outputDto>());
    }

    /// <summary>
    /// Получить информацию о текущей базе.
    /// </summary>
    /// <returns>Информация о текущей базе.</returns>
    [TestCoverage]
    [HttpGet("get-info-about-current-base-mode-4")]
    public IActionResult GetInfoAboutCurrentBaseMode4()
    {
        var resultMode4 = _metaDataSystem.GetInfoAboutCurrentBase(4);
        return Ok(resultMode4.ReadToEnumerable<CurrentBaseInfoMode4outputDto>());
    }

    /// <summary>
    /// Получить информацию о текущей базе.
    /// </summary>
    /// <returns>Информация о текущей базе.</returns>
    [TestCoverage]
    [HttpGet("get-info-about-current-base-mode-5")]
    public IActionResult GetInfoAboutCurrentBaseMode5()
    {
        var resultMode5 = _metaDataSystem.GetInfoAboutCurrentBase(5);
        return Ok(resultMode5.ReadToEnumerable<CurrentBaseInfoMode5outputDto>());
    }

    /// <summary>
    /// Получить информацию о текущей базе.
    /// </summary>
    /// <returns>Информация о текущей базе.</returns>
    [TestCoverage]
    [HttpGet("get-info-about-current-base-mode-6")]
    public IActionResult GetInfoAboutCurrentBaseMode6()
    {
        // Mode 6 always applies SetAlphaChannel to Icon, with no flag to turn it off. This differs
        // from GetInfoAboutType mode 6, which returns rows without that step.
        var resultMode6 = _metaDataSystem.GetInfoAboutCurrentBase(6)
            .ReadToEnumerable<CurrentBaseInfoMode6outputDto>()
            .SetAlphaChannel(dto => dto.Icon);
        return Ok(resultMode6);
    }

    /// <summary>
    /// Получить информацию о текущей базе.
    /// </summary>
    /// <returns>Информация о текущей базе.</returns>
    [TestCoverage]
    [HttpGet("get-info-about-current-base-mode-7")]
    public IActionResult GetInfoAboutCurrentBaseMode7()
    {
        // Mode 7 always applies SetAlphaChannel to the Icon field. There is no setAlphaChannel
        // parameter here, unlike GetTypeList and GetStateList.
        var resultMode7 = _metaDataSystem.GetInfoAboutCurrentBase(7)
            .ReadToEnumerable<CurrentBaseInfoMode7outputDto>()
            .SetAlphaChannel(dto => dto.Icon);
        return Ok(resultMode7);
    }

    /// <summary>
    /// Получить информацию о текущей базе.
    /// </summary>
    /// <returns>Информация о текущей базе.</returns>
    [TestCoverage]
    [HttpGet("get-info-about-current-base-mode-8")]
    public IActionResult GetInfoAboutCurrentBaseMode8()
    {
        var resultMode8 = _metaDataSystem.GetInfoAboutCurrentBase(8);
        return Ok(resultMode8.ReadToEnumerable<CurrentBaseInfoMode8outputDto>());
    }

    /// <summary>
    /// Получить информацию о текущей базе.
    /// </summary>
    /// <returns>Информация о текущей базе.</returns>
    [TestCoverage]
    [HttpGet("get-info-about-current-base-mode-9")]
    public IActionResult GetInfoAboutCurrentBaseMode9()
    {
        // Mode 9 always applies SetAlphaChannel to Icon. GetInfoAboutType mode 9 does not do this,
        // so the two mode 9 results differ in how the icon is treated.
        var resultMode9 = _metaDataSystem.GetInfoAboutCurrentBase(9)
            .ReadToEnumerable<CurrentBaseInfoMode9outputDto>()
            .SetAlphaChannel(dto => dto.Icon);
        return Ok(resultMode9);
    }

    /// <summary>
    /// Получить информацию о текущей базе.
    /// </summary>
    /// <returns>Информация о текущей базе.</returns>
    [TestCoverage]
    [HttpGet("get-info-about-current-base-mode-10")]
    public IActionResult GetInfoAboutCurrentBaseMode10()
    {
        var resultMode10 = _metaDataSystem.GetInfoAboutCurrentBase(10);
        return Ok(resultMode10.ReadToEnumerable<CurrentBaseInfoMode10outputDto>());
    }

    /// <summary>
    /// Получить информацию о текущей базе.
    /// </summary>
    /// <returns>Информация о текущей базе.</returns>
    [TestCoverage]
    [HttpGet("get-info-about-current-base-mode-11")]
    public IActionResult GetInfoAboutCurrentBaseMode11()
    {
        var resultMode11 = _metaDataSystem.GetInfoAboutCurrentBase(11);
        return Ok(resultMode11.ReadToEnumerable<CurrentBaseInfoMode11outputDto>());
    }

    /// <summary>
    /// Получить информацию о текущей базе.
    /// </summary>
    /// <returns>Информация о текущей базе.</returns>
    [TestCoverage]
    [HttpGet("get-info-about-current-base-mode-12")]
    public IActionResult GetInfoAboutCurrentBaseMode12()
    {
        var resultMode12 = _metaDataSystem.GetInfoAboutCurrentBase(12);
        return Ok(resultMode12.ReadToEnumerable<CurrentBaseInfoMode12outputDto>());
    }

    /// <summary>
    /// Получить информацию о текущей базе.
    /// </summary>
    /// <returns>Информация о текущей базе.</returns>
    [TestCoverage]
    [HttpGet("get-info-about-current-base-mode-21")]
    public IActionResult GetInfoAboutCurrentBaseMode21()
    {
        var resultMode21 = _metaDataSystem.GetInfoAboutCurrentBase(21);
        return Ok(resultMode21.ReadToEnumerable<CurrentBaseInfoMode21outputDto>());
    }

    /// <summary>
    /// Получить информацию о текущей базе.
    /// </summary>
    /// <returns>Информация о текущей базе.</returns>
    [TestCoverage]
    [HttpGet("get-info-about-current-base-mode-51")]
    public IActionResult GetInfoAboutCurrentBaseMode51()
    {
        var resultMode51 = _metaDataSystem.GetInfoAboutCurrentBase(51);
        return Ok(resultMode51.ReadToEnumerable<CurrentBaseInfoMode51outputDto>());
    }

    /// <summary>
    /// Получить информацию о текущей базе.
    /// </summary>
    /// <returns>Информация о текущей базе.</returns>
    [TestCoverage]
    [HttpGet("get-info-about-current-base-mode-61")]

    public IActionResult GetInfoAboutCurrentBaseMode61()
    {
        // Mode 61 always applies SetAlphaChannel to Icon. Modes 6, 7, 9 and 61 are the only
        // current-base modes that do this; the other modes return their rows as read.
        var resultMode61 = _metaDataSystem.GetInfoAboutCurrentBase(61)
            .ReadToEnumerable<CurrentBaseInfoMode61outputDto>()
            .SetAlphaChannel(dto => dto.Icon);
        return Ok(resultMode61);
    }

    /// <summary>
    /// Возвращает ключевые атрибуты шаблонов.
    /// </summary>
    /// <param name="typeId"> Идентификатор типа, для которого возвращаются шаблоны.</param>
    /// <returns>Набор возвращаемого значения из БД.</returns>
    [TestCoverage]
    [HttpGet("get-key-attr-templates")]
    public IEnumerable<GetKeyAttrTemplatesOutputDto> GetKeyAttrTemplates(
        int typeId)
    {
        // Unlike the mode dispatchers, this endpoint returns the typed sequence directly. MVC
        // therefore wraps it as 200, and an empty result gives an empty JSON array rather than an
        // error.
        return _metaDataSystem.GetKeyAttrTemplates(typeId).ReadToEnumerable<GetKeyAttrTemplatesOutputDto>();
    }

    /// <summary>
    /// Возвращает данные для создания объекта в соответствии с шаблоном.
    /// </summary>
    /// <returns>Набор возвращаемого значения из БД.</returns>
    [TestCoverage]
    [HttpGet("get-input-templates")]
    public IEnumerable<GetInputTemplatesOutputDto> GetInputTemplates()
    {
        return _metaDataSystem.GetInputTemplates().ReadToEnumerable<GetInputTemplatesOutputDto>();
    }

    /// <summary>
    /// Возвращает шаблоны по атрибуту.
    /// </summary>
    /// <param name="attrId"> Id атрибута, для которого возвращается шаблоны.</param>
    /// <returns>Набор возвращаемого значения из БД.</returns>
    [HttpGet("get-attr-templates")]
    public IEnumerable<GetAttrTemplatesOutputDto> GetAttrTemplates(
        int attrId)
    {
        return _metaDataSystem.GetAttrTemplates(attrId).ReadToEnumerable<GetAttrTemplatesOutputDto>();
    }

    /// <summary>
    /// Получение списка мер по связи.
    /// </summary>
    /// <param name="parentType"> Имя родительского типа.</param>
    /// <param name="childType"> Имя дочернего типа.</param>
    /// <param name="linkType"> Имя типа связи.</param>
    /// <returns>Набор возвращаемого значения из БД.</returns>
    [HttpGet("get-measure-list-for-link")]
    public IEnumerable<GetMeasureListForLinkOutputDto> GetMeasureListForLink(
        string parentType,
        string childType,
        string linkType)
    {
        // All three names are passed through unvalidated. Omitted query values bind as null, and
        // null strings reach the contract.
        return _metaDataSystem.GetMeasureListForLink(parentType, childType, linkType).ReadToEnumerable<GetMeasureListForLinkOutputDto>();
    }

    /// <summary>
    /// Получение информации о типе
    /// </summary>
    /// <param name="typeName">Имя типа (Постоянное имя). Обязательный параметр</param>
    /// <param name="mode">Режим. 2 - Информация о типе (базовая информация), 3 - Информация о типе,
    /// 6 - Информация о типе (Только для Пульта), 9 - Информация о типе, 10 - Информация о типе,
    /// 11 - Информация о типе для отображения значка. 12 - Информация о типе (базовая информация, в том числе о мере)</param>
    /// <param name="setAlphaChannel">Задает значение прозрачности альфа-канала</param>
    /// <returns>Информация о типе в режиме, соответствующем параметру mode</returns>
    [HttpGet("get-info-about-type")]
    public IActionResult GetInfoAboutType(string typeName, int mode, bool setAlphaChannel = false)
    {
        // Only type modes 2, 3, 6, 9, 10, 11 and 12 are accepted. Anything else gets 400 Bad
        // Request. setAlphaChannel is passed on only for mode 11, and the other modes ignore it.
        switch (mode)
        {
            case 2:
                return GetInfoAboutTypeMode2(typeName);
            case 3:
                return GetInfoAboutTypeMode3(typeName);
            case 6:
                return GetInfoAboutTypeMode6(typeName);
            case 9:
                return GetInfoAboutTypeMode9(typeName);
            case 10:
                return GetInfoAboutTypeMode10(typeName);
            case 11:
                // This is the only type mode that forwards the alpha flag. The flag defaults to
                // false, so plain calls to the dispatcher return LinkIcon unchanged.
                return GetInfoAboutTypeMode11(typeName, setAlphaChannel);
            case 12:
                return GetInfoAboutTypeMode12(typeName);
            default:
                return BadRequest();
        }
    }

    /// <summary>
    /// Получить информацию о типе в режиме 2.
    /// </summary>
    /// <param name="typeName">Имя типа (Постоянное имя). Обязательный параметр.</param>
    /// <returns>Информация о типе.</returns>
    [HttpGet("get-info-about-type-mode-2")]
    public IActionResult GetInfoAboutTypeMode2(
        string typeName)
    {
        // The literal mode number here must match the DTO below. GetInfoAboutType forwards to this
        // action rather than calling the contract itself.
        var resultMode2 = _metaDataSystem.GetInfoAboutType(typeName, 2);
        return Ok(resultMode2.ReadToEnumerable<GetInfoAboutTypeMode2OutputDto>());
    }

    /// <summary>
    /// Получить информацию о типе в режиме 3.
    /// </summary>
    /// <param name="typeName">Имя типа (Постоянное имя). Обязательный параметр.</param>
    /// <returns>Информация о типе.</returns>
    [HttpGet("get-info-about-type-mode-3")]
    public IActionResult GetInfoAboutTypeMode3(
        string typeName)
    {
        var resultMode3 = _metaDataSystem.GetInfoAboutType(typeName, 3);
        return Ok(resultMode3.ReadToEnumerable<GetInfoAboutTypeMode3OutputDto>());
    }

    /// <summary>
    /// Получить информацию о типе в режиме 6.
    /// </summary>
    /// <param name="typeName">Имя типа (Постоянное имя). Обязательный параметр.</param>
    /// <returns>Информация о типе.</returns>
    [HttpGet("get-info-about-type-mode-6")]
    public IActionResult GetInfoAboutTypeMode6(
        string typeName)
    {
        var resultMode6 = _metaDataSystem.GetInfoAboutType(typeName, 6);
        return Ok(resultMode6.ReadToEnumerable<GetInfoAboutTypeMode6OutputDto>());
    }

    /// <summary>
    /// Получить информацию о типе в режиме 9.
    /// </summary>
    /// <param name="typeName">Имя типа (Постоянное имя). Обязательный параметр.</param>
    /// <returns>Информация о типе.</returns>
    [HttpGet("get-info-about-type-mode-9")]
    public IActionResult GetInfoAboutTypeMode9(
        string typeName)
    {
        var resultMode9 = _metaDataSystem.GetInfoAboutType(typeName, 9);
        return Ok(resultMode9.ReadToEnumerable<GetInfoAboutTypeMode9OutputDto>());
    }

    /// <summary>
    /// Получить информацию о типе в режиме 10.
    /// </summary>
    /// <param name="typeName">Имя типа (Постоянное имя). Обязательный параметр.</param>
    /// <returns>Информация о типе.</returns>
    [HttpGet("get-info-about-type-mode-10")]
    public IActionResult GetInfoAboutTypeMode10(
        string typeName)
    {
        var resultMode10 = _metaDataSystem.GetInfoAboutType(typeName, 10);
        return Ok(resultMode10.ReadToEnumerable<GetInfoAboutTypeMode10OutputDto>());
    }

    /// <summary>
    /// Получить информацию о типе в режиме 11.
    /// </summary>
    /// <param name="typeName">Имя типа (Постоянное имя). Обязательный параметр.</param>
    /// <param name="setAlphaChannel">Задает значение прозрачности альфа-канала</param>
    /// <returns>Информация о типе.</returns>
    [HttpGet("get-info-about-type-mode-11")]
    public IActionResult GetInfoAboutTypeMode11(
        string typeName,
        bool setAlphaChannel = false)
    {
        var resultMode11 = _metaDataSystem.GetInfoAboutType(typeName, 11)
            .ReadToEnumerable<GetInfoAboutTypeMode11OutputDto>();
        // With the flag off, rows are returned as read, so LinkIcon is left as stored. Only a true
        // value routes the rows through SetAlphaChannel, and only the LinkIcon field is passed to
        // it. The plain endpoint and the dispatcher both default the flag to false.
        if (setAlphaChannel == false)
        {
            return Ok(resultMode11);
        }
        var entries = resultMode11.SetAlphaChannel(dto => dto.LinkIcon);
        return Ok(entries);
    }

    /// <summary>
    /// Получить информацию о типе в режиме 12.
    /// </summary>
    /// <param name="typeName">Имя типа (Постоянное имя). Обязательный параметр.</param>
    /// <returns>Информация о типе.</returns>
    [HttpGet("get-info-about-type-mode-12")]
    public IActionResult GetInfoAboutTypeMode12(
        string typeName)
    {
        var resultMode12 = _metaDataSystem.GetInfoAboutType(typeName, 12);
        return Ok(resultMode12.ReadToEnumerable<GetInfoAboutTypeMode12OutputDto>());
    }

    /// <summary>
    /// Получить информацию об использовании объекта в правилах.
    /// </summary>
    /// <param name="useCaseId">Ид-р объекта (Вариант использования/условие/правило).</param>
    /// <returns>Информация об указанном объекте.</returns>
    [HttpGet("get-info-about-use-case")]
    public IEnumerable<GetInfoAboutUseCaseOutputDto> GetInfoAboutUseCase(
        int useCaseId)
    {
        return _metaDataSystem.GetInfoAboutUseCase(useCaseId).ReadToEnumerable<GetInfoAboutUseCaseOutputDto>();
    }

    /// <summary>
    /// Возвращает варианты использования (для заместителей), удовлетворяющие условиям.
    /// </summary>
    /// <param name="proxyId"> Второй идентификатор заместителя.</param>
    /// <param name="parentTypeId"> Id типа объекта.</param>
    /// <param name="docTypeId"> Id типа документа.</param>
    /// <param name="command"> Команда.</param>
    /// <returns>Варианты использования, удовлетворяющие условиям.</returns>
    [HttpGet("get-proxy-use-cases-and-rules")]
    public IEnumerable<GetProxyUseCasesAndRulesOutputDto> GetProxyUseCasesAndRules(
        int proxyId,
        int parentTypeId,
        int docTypeId,
        int command)
    {
        return _metaDataSystem.GetProxyUseCasesAndRules(proxyId, parentTypeId, docTypeId, command).ReadToEnumerable<GetProxyUseCasesAndRulesOutputDto>();
    }

    /// <summary>
    /// Возвращает данные для создания объекта в соответствии с шаблоном типа.
    /// </summary>
    /// <param name="typeId">Id типа для которого возвращается шаблон.</param>
    /// <returns>Данные для создания объекта в соответствии с шаблоном типа.</returns>
    [HttpGet("get-type-input-templates")]
    public IEnumerable<GetTypeInputTemplatesOutputDto> GetTypeInputTemplates(
        int typeId)
    {
        return _metaDataSystem.GetTypeInputTemplates(typeId).ReadToEnumerable<GetTypeInputTemplatesOutputDto>();
    }

    /// <summary>
    /// Возвращает данные для создания связи в соответствии с шаблоном.
    /// </summary>
    /// <returns>Данные для создания связи в соответствии с шаблоном.</returns>
    [HttpGet("get-link-attribute-input-templates")]
    public IEnumerable<GetLinkAttrInputTemplatesOutputDto> GetLinkAttrInputTemplates()
    {
        return _metaDataSystem.GetLinkAttrInputTemplates().ReadToEnumerable<GetLinkAttrInputTemplatesOutputDto>();
    }

    /// <summary>
    /// Возвращает условия указанного варианта использования.
    /// </summary>
    /// <param name="useCaseId"> Id варианта использования.</param>
    /// <returns>Условия указанного варианта использования.</returns>
    [HttpGet("get-use-case-conditions")]
    public IEnumerable<GetUseCaseConditionsOutputDto> GetUseCaseConditions(
        int useCaseId)
    {
        return _metaDataSystem.GetUseCaseConditions(useCaseId).ReadToEnumerable<GetUseCaseConditionsOutputDto>();
    }

    /// <summary>
    /// Возвращает данные группы пользователей.
    /// </summary>
    /// <returns>Данные группы пользователей.</returns>
    [HttpGet("get-user-group-list")]
    public IEnumerable<GetUserGroupListOutputDto> GetUserGroupList()
    {
        return _metaDataSystem.GetUserGroupList().ReadToEnumerable<GetUserGroupListOutputDto>();
    }

    /// <summary>
    /// Возвращает варианты использования (для заместителей), удовлетворяющие условиям.
    /// </summary>
    /// <param name="proxyId"> Второй идентификатор заместителя.</param>
    /// <param name="objectTypeId"> Id типа объекта.</param>
    /// <param name="documentTypeId"> Id типа документа.</param>
    /// <returns>Варианты использования, удовлетворяющие условиям.</returns>
    [HttpGet("get-proxy-use-cases")]
    public IEnumerable<GetProxyUseCasesOutputDto> GetProxyUseCases(
        int proxyId,
        int objectTypeId,
        int documentTypeId)
    {
        return _metaDataSystem.GetProxyUseCases(proxyId, objectTypeId, documentTypeId).ReadToEnumerable<GetProxyUseCasesOutputDto>();
    }

    /// <summary>
    /// Возвращает переходы состояния объекта.
    /// </summary>
    /// <returns>Переходы состояния объекта.</returns>
    [HttpGet("get-state-transitions")]
    public IEnumerable<GetStateTransitionsOutputDto> GetStateTransitions()
    {
        return _metaDataSystem.GetStateTransitions().ReadToEnumerable<GetStateTransitionsOutputDto>();
    }

    /// <summary>
    /// Возвращает шаблоны по атрибуту для указанного типа.
    /// </summary>
    /// <param name="typeId"> Id типа, для которого возвращаются шаблоны.</param>
    /// <param name="attrId"> Id атрибута, для которого возвращается шаблон.</param>
    /// <returns>Шаблоны по атрибуту для указанного типа.</returns>
    [HttpGet("get-type-attr-templates")]
    public IEnumerable<GetTypeAttrTemplatesOutputDto> GetTypeAttrTemplates(
        int typeId,
        int attrId)
    {
        return _metaDataSystem.GetTypeAttrTemplates(typeId, attrId).ReadToEnumerable<GetTypeAttrTemplatesOutputDto>();
    }

    /// <summary>
    /// Получить список типов.
    /// </summary>
    [TestCoverage]
    [HttpGet("get-type-list")]
    public IEnumerable<GetTypeListOutputDto> GetTypeList(
        bool setAlphaChannel = false)
    {
        var entries = _metaDataSystem.GetTypeList()
            .ReadToEnumerable<GetTypeListOutputDto>();
        // The flag defaults to false, so a caller that omits it gets icons exactly as read from
        // the contract. Transparency is applied only on an explicit true.
        if (setAlphaChannel == false)
        {
            return entries;
        }

        return entries.SetAlphaChannel(@_ => @_.Icon);
    }

    /// <summary>
    /// Получение типов объектов.
    /// </summary>
    /// <returns>Все типы объектов.</returns>
    [HttpGet("get-type-list-ex")]
    public IEnumerable<GetTypeListExOutputDto> GetTypeListEx()
    {
        // Unlike GetTypeList, this endpoint always applies SetAlphaChannel to Icon. There is no
        // flag to get the raw icon.
        return _metaDataSystem.GetTypeListEx()
            .ReadToEnumerable<GetTypeListExOutputDto>()
            .SetAlphaChannel(dto => dto.Icon);
    }

    /// <summary>
    /// Получить список пользователей.
    /// </summary>
    [TestCoverage]
    [HttpGet("get-user-list")]
    public IEnumerable<GetUserListOutputDto> GetUserList()
    {
        return _metaDataSystem
            .GetUserList()
            .ReadToEnumerable<GetUserListOutputDto>();
    }

    /// <summary>
    /// Получить список типов связей.
    /// </summary>
    /// <returns>Список типов связей.</returns>
    [HttpGet("get-link-list")]
    public IEnumerable<GetLinkListOutputDto> GetLinkList()
    {
        // The link list always applies SetAlphaChannel to Icon. GetLinkListEx below returns its
        // rows without that step.
        return _metaDataSystem.GetLinkList()
            .ReadToEnumerable<GetLinkListOutputDto>()
            .SetAlphaChannel(entry => entry.Icon);
    }

    /// <summary>
    /// Получение типов объектов.
    /// </summary>
    /// <returns>Типы объектов.</returns>
    [HttpGet("get-link-list-ex")]
    public IEnumerable<GetLinkListExOutputDto> GetLinkListEx()
    {
        return _metaDataSystem.GetLinkListEx()
            .ReadToEnumerable<GetLinkListExOutputDto>();
    }

    /// <summary>
    /// Получить список состояний.
    /// </summary>
    [HttpGet("get-state-list")]
    public IEnumerable<GetStateListOutputDto> GetStateList(
        bool setAlphaChannel = false)
    {
	    var entries = _metaDataSystem.GetStateList()
            .ReadToEnumerable<GetStateListOutputDto>();
        // Same rule as the type list: omitting setAlphaChannel or passing false returns Icon
        // untouched. Only true routes the rows through SetAlphaChannel.
        if (setAlphaChannel == false)
        {
            return entries;
        }

        return entries.SetAlphaChannel(@_ => @_.Icon);
    }

    /// <summary>
    /// Получить атриббуты, использующиеся при построении дерева связей (не работает при вызове из Gate).
    /// </summary>
    /// <param name="parentType">Тип родительского объекта(null - любой тип объекта).</param>
    /// <param name="childType">Тип дочернего объекта(null - любой тип объекта).</param>
    /// <param name="linkType">Тип связи(null - любой тип связи).</param>
    /// <param name="mode">Тип получения данных: 1 - иерархия атрибутов, 2 - атрибуты документа, 3 - атрибуты объкта.</param>
    [HttpGet("get-link-attr-for-types-2")]
    public IEnumerable<GetLinkAttrForTypes2OutputDto> GetLinkAttrForTypes2(
        string parentType,
        string childType,
        string linkType,
        int mode)
    {
        // The parent, child and link type strings are passed through as given, with no check here.
        // An omitted query value binds as null.
        return _metaDataSystem.GetLinkAttrForTypes2(parentType, childType, linkType, mode).ReadToEnumerable<GetLinkAttrForTypes2OutputDto>();
    }

    /// <summary>
    /// Получить список атрибутов.
    /// </summary>
    /// <param name="mode">1 - все атрибуты, 2 - атрибуты. не 2 - все атрибуты.</param>
    [HttpGet("get-attribute-list-2")]
    public IEnumerable<GetAttributeList2OutputDto> GetAttributeList2(
        int mode)
    {
        // mode is forwarded without range checking. Unlike the dispatchers above, an unexpected
        // value does not produce 400 here.
        return _metaDataSystem.GetAttributeList2(mode).ReadToEnumerable<GetAttributeList2OutputDto>();
    }

    /// <summary>
    /// Получить список кодов документа.
    /// </summary>
    /// <param name="typeId">Тип объекта(Id) (Если не задано - фильтр отсутствует).</param>
    [HttpGet("get-doc-codes")]
    public IEnumerable<GetDocCodesOutputDto> GetDocCodes(
        int typeId)
    {
        // typeId is not optional. An omitted query value binds as 0 and is passed to the contract
        // as 0.
        return _metaDataSystem.GetDocCodes(typeId).ReadToEnumerable<GetDocCodesOutputDto>();
    }

    /// <summary>
    /// Получить список состояний, которые можно завершить текущим пользователем.
    /// </summary>
    /// <param name="idType">Тип объекта.</param>
    /// <param name="idState">Состоние объекта.</param>
    [HttpGet("get-type-state-access-2")]
    [ProducesResponseType(typeof(List<GetTypeStateAccess2OutputDto>), StatusCodes.Status200OK)]
    public IActionResult GetTypeStateAccess2(
        int idType,
        int idState)
    {
        // The rows are read into GetTypeStateAccess2OutputDto. This is the element type declared
        // in ProducesResponseType for the 200 response, so the two have to change together.
        var result = _metaDataSystem.GetTypeStateAccess2(idType, idState);
        return Ok(result.ReadToEnumerable<GetTypeStateAccess2OutputDto>());
    }
}
