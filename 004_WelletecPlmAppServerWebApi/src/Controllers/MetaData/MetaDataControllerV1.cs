/*
 * Exposes read-only metadata queries over HTTP under api/MetaData, version 1.0. Every action makes
 * one call on the injected IMetaDataContract, turns the returned TableResult into typed DTOs with
 * ReadToEnumerable, and returns them. Some actions then apply SetAlphaChannel to a byte[] icon
 * column, either every time or only when the caller sets a flag. Three endpoints (attribute,
 * current base, type) take a numeric mode. Each has one dispatcher route that switches on the mode
 * and calls a per-mode action, and every per-mode action also has its own route, so a mode can be
 * reached either way.
 */
using System;
using System.Collections.Generic;
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.MetaData;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Microsoft.AspNetCore.Mvc;
using Welletec.Plm.AppServer.WebApi.DTO.MetaData.GetInfoAboutTypeOutputDtos;
using Microsoft.AspNetCore.Http;
using System.Linq.Expressions;
using System.Net;
using Welletec.Plm.AppServer.WebApi.Attributes;

namespace Welletec.Plm.AppServer.WebApi.Controllers.MetaData;

/// <summary>
/// Контроллер для работы с методами, относящимся к метаданным.
/// </summary>
[Tags("MetaData")]
[Route("api/MetaData")]
[ApiVersion("1.0")]
public class MetaDataControllerV1 : ApiController
{
    /// <summary>
    /// Обработчик вложенных методов.
    /// </summary>
    protected readonly IMetaDataContract _metaDataSystem;

    /// <summary>
    /// Конструктор для внедрения зависимостей.
    /// </summary>
    /// <param name="metaDataSystem">Обработчик вложенных методов.</param>
    public MetaDataControllerV1(IMetaDataContract metaDataSystem)
    {
        // Stored as given and then only read. Every action calls through this one instance, so a
        // request depends on whatever instance the container supplies for the controller's
        // lifetime.
        _metaDataSystem = metaDataSystem;
    }

    /// <summary>
    /// GetInfoAboutAttribute
    /// </summary>
    /// <param name="attributeName"></param>
    /// <param name="mode"></param>
    /// <returns></returns>
    [HttpGet("get-info-about-attribute")]
    public IActionResult GetInfoAboutAttribute(string attributeName, int mode)
    {
        // Only modes 1 and 2 reach the contract. Any other integer, for example mode=3, returns
        // 400 without calling the contract. The per-mode action is invoked as an ordinary method,
        // so it runs in this request and returns its own Ok result.
        return mode switch
        {
            1 => GetInfoAboutAttributeMode1(attributeName),
            2 => GetInfoAboutAttributeMode2(attributeName),
            _ => BadRequest(),
        };
    }

    /// <summary>
    /// GetInfoAboutAttribute
    /// </summary>
    /// <param name="attributeName"></param>
    /// <returns></returns>
    [HttpGet("get-info-about-attribute-mode-1")]
    public IActionResult GetInfoAboutAttributeMode1(string attributeName)
    {
        // The mode is fixed to 1 here, and the rows are read into the Mode1 DTO. The DTO chosen
        // must match the shape the contract returns for that mode, so changing one without the
        // other affects how the rows are read.
        TableResult result = _metaDataSystem.GetInfoAboutAttribute(attributeName, mode: 1);
        IEnumerable<GetInfoAboutAttributeMode1OutputDto> outputDtos = result.ReadToEnumerable<GetInfoAboutAttributeMode1OutputDto>();
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutAttribute
    /// </summary>
    /// <param name="attributeName"></param>
    /// <returns></returns>
    [HttpGet("get-info-about-attribute-mode-2")]
    public IActionResult GetInfoAboutAttributeMode2(string attributeName)
    {
        // Same flow as mode 1, but mode 2 is paired with the Mode2 DTO. Keep the literal mode and
        // the DTO type in step.
        TableResult result = _metaDataSystem.GetInfoAboutAttribute(attributeName, mode: 2);
        IEnumerable<GetInfoAboutAttributeMode2OutputDto> outputDtos = result.ReadToEnumerable<GetInfoAboutAttributeMode2OutputDto>();
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutCurrentBase
    /// </summary>
    /// <param name="mode"></param>
    /// <returns></returns>
    [HttpGet("get-info-about-current-base")]
    public IActionResult GetInfoAboutCurrentBase(int mode)
    {
        // The accepted modes are 1 to 12, 21, 51 and 61. Gaps such as 13 or 50 fall to the default
        // arm and return 400 before the contract is queried. For example, mode=6 routes to
        // GetInfoAboutCurrentBaseMode6, which also post-processes icons, while mode=8 does not.
        return mode switch
        {
            1 => GetInfoAboutCurrentBaseMode1(),
            2 => GetInfoAboutCurrentBaseMode2(),
            3 => GetInfoAboutCurrentBaseMode3(),
            4 => GetInfoAboutCurrentBaseMode4(),
            5 => GetInfoAboutCurrentBaseMode5(),
            6 => GetInfoAboutCurrentBaseMode6(),
            7 => GetInfoAboutCurrentBaseMode7(),
            8 => GetInfoAboutCurrentBaseMode8(),
            9 => GetInfoAboutCurrentBaseMode9(),
            10 => GetInfoAboutCurrentBaseMode10(),
            11 => GetInfoAboutCurrentBaseMode11(),
            12 => GetInfoAboutCurrentBaseMode12(),
            21 => GetInfoAboutCurrentBaseMode21(),
            51 => GetInfoAboutCurrentBaseMode51(),
            61 => GetInfoAboutCurrentBaseMode61(),
            _ => BadRequest(),
        };
    }

    /// <summary>
    /// GetInfoAboutCurrentBase
    /// </summary>
    /// <returns></returns>
    [HttpGet("get-info-about-current-base-mode-1")]
    [TestCoverage(caseIds: [])]
    public IActionResult GetInfoAboutCurrentBaseMode1()
    {
        // No parameters are taken. The only input the contract receives is the literal mode, and
        // each per-mode action below pairs its own mode number with a DTO type of the same number.
        TableResult result = _metaDataSystem.GetInfoAboutCurrentBase(mode: 1);
        IEnumerable<CurrentBaseInfoMode1outputDto> outputDtos = result.ReadToEnumerable<CurrentBaseInfoMode1outputDto>();
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutCurrentBaseMode2
    /// </summary>
    /// <returns></returns>
    [HttpGet("get-info-about-current-base-mode-2")]
    [TestCoverage(caseIds: [])]
    public IActionResult GetInfoAboutCurrentBaseMode2()
    {
        TableResult result = _metaDataSystem.GetInfoAboutCurrentBase(mode: 2);
        IEnumerable<CurrentBaseInfoMode2outputDto> outputDtos = result.ReadToEnumerable<CurrentBaseInfoMode2outputDto>();
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutCurrentBaseMode3
    /// </summary>
    /// <returns></returns>
    [HttpGet("get-info-about-current-base-mode-3")]
    [TestCoverage(caseIds: [])]
    public IActionResult GetInfoAboutCurrentBaseMode3()
    {
        TableResult result = _metaDataSystem.GetInfoAboutCurrentBase(mode: 3);
        IEnumerable<CurrentBaseInfoMode3outputDto> outputDtos = result.ReadToEnumerable<CurrentBaseInfoMode3outputDto>();
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutCurrentBaseMode4
    /// </summary>
    /// <returns></returns>
    [HttpGet("get-info-about-current-base-mode-4")]
    [TestCoverage(caseIds: [])]
    public IActionResult GetInfoAboutCurrentBaseMode4()
    {
        TableResult result = _metaDataSystem.GetInfoAboutCurrentBase(mode: 4);
        IEnumerable<CurrentBaseInfoMode4outputDto> outputDtos = result.ReadToEnumerable<CurrentBaseInfoMode4outputDto>();
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutCurrentBaseMode5
    /// </summary>
    /// <returns></returns>
    [HttpGet("get-info-about-current-base-mode-5")]
    [TestCoverage(caseIds: [])]
    public IActionResult GetInfoAboutCurrentBaseMode5()
    {
        TableResult result = _metaDataSystem.GetInfoAboutCurrentBase(mode: 5);
        IEnumerable<CurrentBaseInfoMode5outputDto> outputDtos = result.ReadToEnumerable<CurrentBaseInfoMode5outputDto>();
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutCurrentBaseMode6
    /// </summary>
    /// <returns></returns>
    [HttpGet("get-info-about-current-base-mode-6")]
    [TestCoverage(caseIds: [])]
    public IActionResult GetInfoAboutCurrentBaseMode6()
    {
        TableResult result = _metaDataSystem.GetInfoAboutCurrentBase(mode: 6);
        // After reading, SetAlphaChannel runs over each DTO's Icon byte array, picked by the
        // selector lambda. Modes 6, 7, 9 and 61 of this endpoint do this every time, and the
        // caller cannot turn it off.
        IEnumerable<CurrentBaseInfoMode6outputDto> outputDtos = result
            .ReadToEnumerable<CurrentBaseInfoMode6outputDto>()
            .SetAlphaChannel<CurrentBaseInfoMode6outputDto, byte[]>(dto => dto.Icon);
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutCurrentBaseMode7
    /// </summary>
    /// <returns></returns>
    [HttpGet("get-info-about-current-base-mode-7")]
    [TestCoverage(caseIds: [])]
    public IActionResult GetInfoAboutCurrentBaseMode7()
    {
        TableResult result = _metaDataSystem.GetInfoAboutCurrentBase(mode: 7);
        // Same icon step as mode 6, applied to the Mode7 DTO's Icon.
        IEnumerable<CurrentBaseInfoMode7outputDto> outputDtos = result
            .ReadToEnumerable<CurrentBaseInfoMode7outputDto>()
            .SetAlphaChannel<CurrentBaseInfoMode7outputDto, byte[]>(dto => dto.Icon);
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutCurrentBaseMode8
    /// </summary>
    /// <returns></returns>
    [HttpGet("get-info-about-current-base-mode-8")]
    [TestCoverage(caseIds: [])]
    public IActionResult GetInfoAboutCurrentBaseMode8()
    {
        // Mode 8 returns the rows as read, with no icon step.
        TableResult result = _metaDataSystem.GetInfoAboutCurrentBase(mode: 8);
        IEnumerable<CurrentBaseInfoMode8outputDto> outputDtos = result.ReadToEnumerable<CurrentBaseInfoMode8outputDto>();
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutCurrentBaseMode9
    /// </summary>
    /// <returns></returns>
    [HttpGet("get-info-about-current-base-mode-9")]
    [TestCoverage(caseIds: [])]
    public IActionResult GetInfoAboutCurrentBaseMode9()
    {
        TableResult result = _metaDataSystem.GetInfoAboutCurrentBase(mode: 9);
        IEnumerable<CurrentBaseInfoMode9outputDto> outputDtos = result
            .ReadToEnumerable<CurrentBaseInfoMode9outputDto>()
            .SetAlphaChannel<CurrentBaseInfoMode9outputDto, byte[]>(dto => dto.Icon);
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutCurrentBaseMode10
    /// </summary>
    /// <returns></returns>
    [HttpGet("get-info-about-current-base-mode-10")]
    [TestCoverage(caseIds: [])]
    public IActionResult GetInfoAboutCurrentBaseMode10()
    {
        // Modes 10, 11, 12, 21 and 51 are plain read-and-return, differing only in the mode
        // literal and the DTO type.
        TableResult result = _metaDataSystem.GetInfoAboutCurrentBase(mode: 10);
        IEnumerable<CurrentBaseInfoMode10outputDto> outputDtos = result.ReadToEnumerable<CurrentBaseInfoMode10outputDto>();
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutCurrentBaseMode11
    /// </summary>
    /// <returns></returns>
    [HttpGet("get-info-about-current-base-mode-11")]
    [TestCoverage(caseIds: [])]
    public IActionResult GetInfoAboutCurrentBaseMode11()
    {
        TableResult result = _metaDataSystem.GetInfoAboutCurrentBase(mode: 11);
        IEnumerable<CurrentBaseInfoMode11outputDto> outputDtos = result.ReadToEnumerable<CurrentBaseInfoMode11outputDto>();
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutCurrentBaseMode12
    /// </summary>
    /// <returns></returns>
    [HttpGet("get-info-about-current-base-mode-12")]
    [TestCoverage(caseIds: [])]
    public IActionResult GetInfoAboutCurrentBaseMode12()
    {
        TableResult result = _metaDataSystem.GetInfoAboutCurrentBase(mode: 12);
        IEnumerable<CurrentBaseInfoMode12outputDto> outputDtos = result.ReadToEnumerable<CurrentBaseInfoMode12outputDto>();
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutCurrentBaseMode21
    /// </summary>
    /// <returns></returns>
    [HttpGet("get-info-about-current-base-mode-21")]
    [TestCoverage(caseIds: [])]
    public IActionResult GetInfoAboutCurrentBaseMode21()
    {
        TableResult result = _metaDataSystem.GetInfoAboutCurrentBase(mode: 21);
        IEnumerable<CurrentBaseInfoMode21outputDto> outputDtos = result.ReadToEnumerable<CurrentBaseInfoMode21outputDto>();
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutCurrentBaseMode51
    /// </summary>
    /// <returns></returns>
    [HttpGet("get-info-about-current-base-mode-51")]
    [TestCoverage(caseIds: [])]
    public IActionResult GetInfoAboutCurrentBaseMode51()
    {
        TableResult result = _metaDataSystem.GetInfoAboutCurrentBase(mode: 51);
        IEnumerable<CurrentBaseInfoMode51outputDto> outputDtos = result.ReadToEnumerable<CurrentBaseInfoMode51outputDto>();
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutCurrentBaseMode61
    /// </summary>
    /// <returns></returns>
    [HttpGet("get-info-about-current-base-mode-61")]
    [TestCoverage(caseIds: [])]
    public IActionResult GetInfoAboutCurrentBaseMode61()
    {
        TableResult result = _metaDataSystem.GetInfoAboutCurrentBase(mode: 61);
        // Mode 61 also applies SetAlphaChannel to Icon, so four modes of this endpoint
        // post-process icons.
        IEnumerable<CurrentBaseInfoMode61outputDto> outputDtos = result
            .ReadToEnumerable<CurrentBaseInfoMode61outputDto>()
            .SetAlphaChannel<CurrentBaseInfoMode61outputDto, byte[]>(dto => dto.Icon);
        return Ok(outputDtos);
    }

    /// <summary>
    /// Returns the DTO sequence directly instead of an IActionResult. MVC wraps a plain return
    /// value in a 200 response, so to the client this behaves like the Ok(...) actions.
    /// </summary>
    [HttpGet("get-key-attr-templates")]
    [TestCoverage(caseIds: [])]
    public IEnumerable<GetKeyAttrTemplatesOutputDto> GetKeyAttrTemplates(int typeId)
    {
        // typeId is forwarded unchanged, and nothing is checked here. A typeId left out of the
        // query binds as 0 and is still sent to the contract.
        TableResult result = _metaDataSystem.GetKeyAttrTemplates(typeId);
        return result.ReadToEnumerable<GetKeyAttrTemplatesOutputDto>();
    }

    /// <summary>
    /// Takes no input, and the contract decides the full result set.
    /// </summary>
    [HttpGet("get-input-templates")]
    [TestCoverage(caseIds: [])]
    public IEnumerable<GetInputTemplatesOutputDto> GetInputTemplates()
    {
        TableResult result = _metaDataSystem.GetInputTemplates();
        return result.ReadToEnumerable<GetInputTemplatesOutputDto>();
    }

    /// <summary>
    /// attrId is passed through as bound, so any integer, including 0 or a negative value, reaches
    /// the contract.
    /// </summary>
    [HttpGet("get-attr-templates")]
    public IEnumerable<GetAttrTemplatesOutputDto> GetAttrTemplates(int attrId)
    {
        TableResult result = _metaDataSystem.GetAttrTemplates(attrId);
        return result.ReadToEnumerable<GetAttrTemplatesOutputDto>();
    }
    
    /// <summary>
    /// All three names are forwarded in this order: parent, child, link. Null or empty strings are
    /// passed through as they are, because no check happens here.
    /// </summary>
    [HttpGet("get-measure-list-for-link")]
    public IEnumerable<GetMeasureListForLinkOutputDto> GetMeasureListForLink(string parentType, string childType, string linkType)
    {
        TableResult result = _metaDataSystem.GetMeasureListForLink(parentType, childType, linkType);
        return result.ReadToEnumerable<GetMeasureListForLinkOutputDto>();
    }

    /// <summary>
    /// Dispatcher for type info. setAlphaChannel is forwarded only for mode 11 and is ignored for
    /// every other mode.
    /// </summary>
    [HttpGet("get-info-about-type")]
    public IActionResult GetInfoAboutType(string typeName, int mode, bool setAlphaChannel = false)
    {
        // Accepted modes are 2, 3, 6, 9, 10, 11 and 12. Modes such as 1, 4, 5, 7 and 8 return 400,
        // even though the current-base dispatcher accepts some of those numbers.
        return mode switch
        {
            2 => GetInfoAboutTypeMode2(typeName),
            3 => GetInfoAboutTypeMode3(typeName),
            6 => GetInfoAboutTypeMode6(typeName),
            9 => GetInfoAboutTypeMode9(typeName),
            10 => GetInfoAboutTypeMode10(typeName),
            11 => GetInfoAboutTypeMode11(typeName, setAlphaChannel),
            12 => GetInfoAboutTypeMode12(typeName),
            _ => BadRequest(),
        };
    }

    /// <summary>
    /// GetInfoAboutType
    /// </summary>
    /// <param name="typeName"></param>
    /// <returns></returns>
    [HttpGet("get-info-about-type-mode-2")]
    public IActionResult GetInfoAboutTypeMode2(string typeName)
    {
        // typeName is forwarded unchanged with the fixed mode 2, and the rows are read into the
        // Mode2 DTO.
        TableResult result = _metaDataSystem.GetInfoAboutType(typeName, mode: 2);
        IEnumerable<GetInfoAboutTypeMode2OutputDto> outputDtos = result.ReadToEnumerable<GetInfoAboutTypeMode2OutputDto>();
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutType
    /// </summary>
    /// <param name="typeName"></param>
    /// <returns></returns>
    [HttpGet("get-info-about-type-mode-3")]
    public IActionResult GetInfoAboutTypeMode3(string typeName)
    {
        // Mode 3 of the type query, mapped to its own DTO.
        TableResult result = _metaDataSystem.GetInfoAboutType(typeName, mode: 3);
        IEnumerable<GetInfoAboutTypeMode3OutputDto> outputDtos = result.ReadToEnumerable<GetInfoAboutTypeMode3OutputDto>();
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutType
    /// </summary>
    /// <param name="typeName"></param>
    /// <returns></returns>
    [HttpGet("get-info-about-type-mode-6")]
    public IActionResult GetInfoAboutTypeMode6(string typeName)
    {
        // Mode 6 of the type query. Unlike mode 6 of the current-base endpoint, no icon step is
        // applied here.
        TableResult result = _metaDataSystem.GetInfoAboutType(typeName, mode: 6);
        IEnumerable<GetInfoAboutTypeMode6OutputDto> outputDtos = result.ReadToEnumerable<GetInfoAboutTypeMode6OutputDto>();
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutType
    /// </summary>
    /// <param name="typeName"></param>
    /// <returns></returns>
    [IgnoreApiExceptVersionTo("3.0")]
    [IgnoreApiExceptVersionTo("2.0")]
    [IgnoreApiExceptVersionTo("1.0")]
    [HttpGet("get-info-about-type-mode-9")]
    [Obsolete("Метод API устарел.")]
    public IActionResult GetInfoAboutTypeMode9(string typeName)
    {
        // Marked Obsolete and carrying the version-ignore attributes, yet mode=9 on the dispatcher
        // still reaches this code with a plain method call. Attributes on this method belong to
        // its own route, and the dispatcher route does not carry them.
        TableResult result = _metaDataSystem.GetInfoAboutType(typeName, mode: 9);
        IEnumerable<GetInfoAboutTypeMode9OutputDto> outputDtos = result.ReadToEnumerable<GetInfoAboutTypeMode9OutputDto>();
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutType
    /// </summary>
    /// <param name="typeName"></param>
    /// <returns></returns>
    [HttpGet("get-info-about-type-mode-10")]
    public IActionResult GetInfoAboutTypeMode10(string typeName)
    {
        TableResult result = _metaDataSystem.GetInfoAboutType(typeName, mode: 10);
        IEnumerable<GetInfoAboutTypeMode10OutputDto> outputDtos = result.ReadToEnumerable<GetInfoAboutTypeMode10OutputDto>();
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutType
    /// </summary>
    /// <param name="typeName"></param>
    /// <param name="setAlphaChannel"></param>
    /// <returns></returns>
    [HttpGet("get-info-about-type-mode-11")]
    public IActionResult GetInfoAboutTypeMode11(string typeName, bool setAlphaChannel = false)
    {
        // Icon handling here is optional, unlike the current-base modes, and it targets LinkIcon
        // rather than Icon.
        TableResult result = _metaDataSystem.GetInfoAboutType(typeName, mode: 11);
        IEnumerable<GetInfoAboutTypeMode11OutputDto> outputDtos = result.ReadToEnumerable<GetInfoAboutTypeMode11OutputDto>();
        // For example, get-info-about-type?typeName=X&mode=11&setAlphaChannel=true reaches this
        // branch. When the flag is omitted it defaults to false and the LinkIcon bytes are
        // returned as read.
        if (setAlphaChannel)
        {
            outputDtos = outputDtos.SetAlphaChannel<GetInfoAboutTypeMode11OutputDto, byte[]>(dto => dto.LinkIcon);
        }
        return Ok(outputDtos);
    }

    /// <summary>
    /// GetInfoAboutType
    /// </summary>
    /// <param name="typeName"></param>
    /// <returns></returns>
    [HttpGet("get-info-about-type-mode-12")]
    public IActionResult GetInfoAboutTypeMode12(string typeName)
    {
        TableResult result = _metaDataSystem.GetInfoAboutType(typeName, mode: 12);
        IEnumerable<GetInfoAboutTypeMode12OutputDto> outputDtos = result.ReadToEnumerable<GetInfoAboutTypeMode12OutputDto>();
        return Ok(outputDtos);
    }

    /// <summary>
    /// useCaseId is passed straight to the contract, and the rows are returned as a sequence with
    /// status 200.
    /// </summary>
    [HttpGet("get-info-about-use-case")]
    public IEnumerable<GetInfoAboutUseCaseOutputDto> GetInfoAboutUseCase(int useCaseId)
    {
        TableResult result = _metaDataSystem.GetInfoAboutUseCase(useCaseId);
        return result.ReadToEnumerable<GetInfoAboutUseCaseOutputDto>();
    }

    /// <summary>
    /// The four integers are forwarded in this order: proxy, parent type, doc type, command.
    /// Swapping arguments would still compile because all four are ints.
    /// </summary>
    [HttpGet("get-proxy-use-cases-and-rules")]
    public IEnumerable<GetProxyUseCasesAndRulesOutputDto> GetProxyUseCasesAndRules(int proxyId, int parentTypeId, int docTypeId, int command)
    {
        TableResult result = _metaDataSystem.GetProxyUseCasesAndRules(proxyId, parentTypeId, docTypeId, command);
        return result.ReadToEnumerable<GetProxyUseCasesAndRulesOutputDto>();
    }

    /// <summary>
    /// Per-type input templates, keyed by typeId. Compare GetInputTemplates, which takes no key.
    /// </summary>
    [HttpGet("get-type-input-templates")]
    public IEnumerable<GetTypeInputTemplatesOutputDto> GetTypeInputTemplates(int typeId)
    {
        TableResult result = _metaDataSystem.GetTypeInputTemplates(typeId);
        return result.ReadToEnumerable<GetTypeInputTemplatesOutputDto>();
    }

    /// <summary>
    /// The route segment says link-attribute while the method and contract use LinkAttr, so the
    /// route string is what clients must call.
    /// </summary>
    [HttpGet("get-link-attribute-input-templates")]
    public IEnumerable<GetLinkAttrInputTemplatesOutputDto> GetLinkAttrInputTemplates()
    {
        TableResult result = _metaDataSystem.GetLinkAttrInputTemplates();
        return result.ReadToEnumerable<GetLinkAttrInputTemplatesOutputDto>();
    }

    /// <summary>
    /// useCaseId is forwarded unchanged, the same as in GetInfoAboutUseCase.
    /// </summary>
    [HttpGet("get-use-case-conditions")]
    public IEnumerable<GetUseCaseConditionsOutputDto> GetUseCaseConditions(int useCaseId)
    {
        TableResult result = _metaDataSystem.GetUseCaseConditions(useCaseId);
        return result.ReadToEnumerable<GetUseCaseConditionsOutputDto>();
    }

    /// <summary>
    /// Takes no input and returns whatever groups the contract lists.
    /// </summary>
    [HttpGet("get-user-group-list")]
    public IEnumerable<GetUserGroupListOutputDto> GetUserGroupList()
    {
        TableResult result = _metaDataSystem.GetUserGroupList();
        return result.ReadToEnumerable<GetUserGroupListOutputDto>();
    }
    
    /// <summary>
    /// The argument order is proxy, object type, document type. These parameter names differ from
    /// GetProxyUseCasesAndRules, but they are passed in the same positions.
    /// </summary>
    [HttpGet("get-proxy-use-cases")]
    public IEnumerable<GetProxyUseCasesOutputDto> GetProxyUseCases(int proxyId, int objectTypeId, int documentTypeId)
    {
        TableResult result = _metaDataSystem.GetProxyUseCases(proxyId, objectTypeId, documentTypeId);
        return result.ReadToEnumerable<GetProxyUseCasesOutputDto>();
    }

    /// <summary>
    /// Takes no input and reads all transitions the contract returns.
    /// </summary>
    [HttpGet("get-state-transitions")]
    public IEnumerable<GetStateTransitionsOutputDto> GetStateTransitions()
    {
        TableResult result = _metaDataSystem.GetStateTransitions();
        return result.ReadToEnumerable<GetStateTransitionsOutputDto>();
    }

    /// <summary>
    /// Both ids are forwarded in the order typeId, attrId, both as ints, so the same caution about
    /// ordering applies.
    /// </summary>
    [HttpGet("get-type-attr-templates")]
    public IEnumerable<GetTypeAttrTemplatesOutputDto> GetTypeAttrTemplates(int typeId, int attrId)
    {
        TableResult result = _metaDataSystem.GetTypeAttrTemplates(typeId, attrId);
        return result.ReadToEnumerable<GetTypeAttrTemplatesOutputDto>();
    }
    
    /// <summary>
    /// The icon step on this list is optional and off unless the query sets setAlphaChannel=true.
    /// </summary>
    [HttpGet("get-type-list")]
    [TestCoverage(caseIds: [])]
    public IEnumerable<GetTypeListOutputDto> GetTypeList(bool setAlphaChannel = false)
    {
        TableResult result = _metaDataSystem.GetTypeList();
        IEnumerable<GetTypeListOutputDto> outputDtos = result.ReadToEnumerable<GetTypeListOutputDto>();
        // When the flag is set, the sequence is replaced by the result of SetAlphaChannel over
        // Icon. Otherwise the DTOs are returned exactly as read.
        if (setAlphaChannel)
        {
            outputDtos = outputDtos.SetAlphaChannel<GetTypeListOutputDto, byte[]>(@_ => @_.Icon);
        }

        return outputDtos;
    }

    /// <summary>
    /// The extended type list always applies the icon step, while GetTypeList applies it only on
    /// request.
    /// </summary>
    [HttpGet("get-type-list-ex")]
    public IEnumerable<GetTypeListExOutputDto> GetTypeListEx()
    {
        TableResult result = _metaDataSystem.GetTypeListEx();
        return result.ReadToEnumerable<GetTypeListExOutputDto>()
                     .SetAlphaChannel<GetTypeListExOutputDto, byte[]>(dto => dto.Icon);
    }

    /// <summary>
    /// Takes no input, and the user list is returned as read.
    /// </summary>
    [HttpGet("get-user-list")]
    [TestCoverage(caseIds: [])]
    public IEnumerable<GetUserListOutputDto> GetUserList()
    {
        TableResult result = _metaDataSystem.GetUserList();
        return result.ReadToEnumerable<GetUserListOutputDto>();
    }

    /// <summary>
    /// The link list always applies SetAlphaChannel to Icon, with no flag to skip it.
    /// </summary>
    [HttpGet("get-link-list")]
    public IEnumerable<GetLinkListOutputDto> GetLinkList()
    {
        TableResult result = _metaDataSystem.GetLinkList();
        return result
            .ReadToEnumerable<GetLinkListOutputDto>()
            .SetAlphaChannel<GetLinkListOutputDto, byte[]>(dto => dto.Icon);
    }

    /// <summary>
    /// The extended link list returns rows without any icon step, the reverse of GetLinkList.
    /// </summary>
    [HttpGet("get-link-list-ex")]
    public IEnumerable<GetLinkListExOutputDto> GetLinkListEx()
    {
        TableResult result = _metaDataSystem.GetLinkListEx();
        IEnumerable<GetLinkListExOutputDto> outputDtos = result.ReadToEnumerable<GetLinkListExOutputDto>();
        return outputDtos;
    }

    /// <summary>
    /// Same optional pattern as GetTypeList: setAlphaChannel defaults to false, and only true
    /// reassigns the sequence through SetAlphaChannel on Icon.
    /// </summary>
    [HttpGet("get-state-list")]
    public IEnumerable<GetStateListOutputDto> GetStateList(bool setAlphaChannel = false)
    {
        TableResult result = _metaDataSystem.GetStateList();
        IEnumerable<GetStateListOutputDto> outputDtos = result.ReadToEnumerable<GetStateListOutputDto>();
        if (setAlphaChannel)
        {
            outputDtos = outputDtos.SetAlphaChannel<GetStateListOutputDto, byte[]>(@_ => @_.Icon);
        }

        return outputDtos;
    }

    /// <summary>
    /// Unlike the other mode-taking endpoints, mode here is not switched locally. Any integer is
    /// passed to the contract together with the three names.
    /// </summary>
    [HttpGet("get-link-attr-for-types-2")]
    public IEnumerable<GetLinkAttrForTypes2OutputDto> GetLinkAttrForTypes2(string parentType, string childType, string linkType, int mode)
    {
        TableResult result = _metaDataSystem.GetLinkAttrForTypes2(parentType, childType, linkType, mode);
        return result.ReadToEnumerable<GetLinkAttrForTypes2OutputDto>();
    }

    /// <summary>
    /// mode is forwarded without any local switch, so which values are accepted is decided by the
    /// contract.
    /// </summary>
    [HttpGet("get-attribute-list-2")]
    public IEnumerable<GetAttributeList2OutputDto> GetAttributeList2(int mode)
    {
        TableResult result = _metaDataSystem.GetAttributeList2(mode);
        return result.ReadToEnumerable<GetAttributeList2OutputDto>();
    }
    
    /// <summary>
    /// typeId is forwarded unchanged, and the doc codes are read into DTOs.
    /// </summary>
    [HttpGet("get-doc-codes")]
    public IEnumerable<GetDocCodesOutputDto> GetDocCodes(int typeId)
    {
        TableResult result = _metaDataSystem.GetDocCodes(typeId);
        return result.ReadToEnumerable<GetDocCodesOutputDto>();
    }

    /// <summary>
    /// Returns IActionResult, so ProducesResponseType declares the 200 body as a list of the DTO
    /// for API descriptions that cannot infer it from the signature.
    /// </summary>
    [HttpGet("get-type-state-access-2")]
    [ProducesResponseType(typeof(List<GetTypeStateAccess2OutputDto>), (int)HttpStatusCode.OK)]
    public IActionResult GetTypeStateAccess2(int idType, int idState)
    {
        // Both ids are forwarded in the order idType, idState. Ok wraps the DTO sequence with
        // status 200, matching the declared response type.
        TableResult result = _metaDataSystem.GetTypeStateAccess2(idType, idState);
        IEnumerable<GetTypeStateAccess2OutputDto> outputDtos = result.ReadToEnumerable<GetTypeStateAccess2OutputDto>();
        return Ok(outputDtos);
    }
}
