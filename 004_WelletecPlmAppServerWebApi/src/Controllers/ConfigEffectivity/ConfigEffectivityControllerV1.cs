using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ConfigEffectivity;

/// <inheritdoc />
[Tags("ConfigEffectivity")]
[Route("api/ConfigEffectivity")]
[ApiVersion("1.0")]
public class ConfigEffectivityControllerV1 : ApiController
{
    private readonly IConfigEffectivityContract _configEffectivity;

    /// <summary>
    /// The contract is injected once per controller and every action delegates to it without checks
    /// of its own.
    /// </summary>
    public ConfigEffectivityControllerV1(IConfigEffectivityContract configEffectivity)
    {
        _configEffectivity = configEffectivity;
    }

    /// <summary>
    /// Создает новый тип эффективности и возвращает его идентификатор
    /// </summary>
    [HttpPost("new-effectivity-type")]
    public int NewEffectivityType(NewEffectivityTypeInputDto args)
    {
        // The new type's identifier is returned directly as the response body, not wrapped in an
        // action result.
        return _configEffectivity.NewEffectivityType(args.Name);
    }

    /// <summary>
    /// Переименовывает тип эффективности
    /// </summary>
    [HttpPost("rename-effectivity-type")]
    public IActionResult RenameEffectivityType(RenameEffectivityTypeInputDto args)
    {
        // Ok is reached only if the contract call returns normally; any exception it throws
        // propagates out of the action instead of becoming a status code here.
        _configEffectivity.RenameEffectivityType(args.IdEff, args.NewName);
        return Ok();
    }

    /// <summary>
    /// Удаляет пользовательский тип эффективности
    /// </summary>
    [HttpDelete("del-effectivity-type")]
    public IActionResult DelEffectivityType(DelEffectivityTypeInputDto args)
    {
        _configEffectivity.DelEffectivityType(args.IdEff);
        return Ok();
    }

    /// <summary>
    /// Указывает могут ли стрктуры с этим типом эффективности быть подструктурой референсного продукта
    /// </summary>
    [HttpPost("set-can-ref-end-product-eff")]
    public IActionResult SetCanRefEndProductEff(SetCanRefEndProductEffInputDto args)
    {
        _configEffectivity.SetCanRefEndProductEff(args.IdEff, args.CanSetRefEndProduct);
        return Ok();
    }

    /// <summary>
    /// Добавление атрибута к типу эффективности. При добавлении, атрибут будет появляется в каждой связи эффективности системных связей.
    /// </summary>
    [HttpPost("add-eff-type-attribute")]
    public IActionResult AddEffTypeAttribute(AddEffTypeAttributeInputDto args)
    {
        // Attributes are addressed by type name and attribute name here, not by identifiers as in
        // the rename and delete actions above.
        _configEffectivity.AddEffTypeAttribute(args.EffTypeName, args.AttrName);
        return Ok();
    }

    /// <summary>
    /// Метод удаления атрибута созданного методом add_eff_type_attribute. Этот метод можно вызывать только для пользовательских типов эффективности и пользовательских атрибутов.
    /// </summary>
    [HttpDelete("del-eff-type-attribute")]
    public IActionResult DelEffTypeAttribute(DelEffTypeAttributeInputDto args)
    {
        // The restriction to user-defined types and attributes is not checked in this controller,
        // so any rejection has to come from the contract.
        _configEffectivity.DelEffTypeAttribute(args.EffTypeName, args.AttrName);
        return Ok();
    }

    /// <summary>
    /// Возвращает состояния структуры эффективности, depreacted
    /// </summary>
    [IgnoreApiExceptVersionTo("1.0")]
    [Obsolete("Метод устарел и не используется")]
    [HttpGet("get-structure-states")]
    public IEnumerable<GetStructureStatesOutputDto> GetStructureStates(int idStructure)
    {
        // These obsolete read actions all map the contract's result row by row into their output
        // DTOs through ReadToEnumerable.
        return _configEffectivity.GetStructureStates(idStructure).ReadToEnumerable<GetStructureStatesOutputDto>();
    }

    /// <summary>
    /// Возвращает доступы состояния структуры эффективности, depreacted
    /// </summary>
    [IgnoreApiExceptVersionTo("1.0")]
    [Obsolete("Метод устарел и не используется")]
    [HttpGet("get-structure-state-acl")]
    public IEnumerable<GetStructureStateACLOutputDto> GetStructureStateACL(int idStructure, int idState)
    {
        return _configEffectivity.GetStructureStateACL(idStructure, idState).ReadToEnumerable<GetStructureStateACLOutputDto>();
    }

    /// <summary>
    /// Возвращает список доступных состояний для перехода, depreacted
    /// </summary>
    [IgnoreApiExceptVersionTo("1.0")]
    [Obsolete("Метод устарел и не используется")]
    [HttpGet("get-next-structure-states")]
    public IEnumerable<GetNextStructureStatesOutputDto> GetNextStructureStates(int idStructure, int idCurrentState)
    {
        return _configEffectivity.GetNextStructureStates(idStructure, idCurrentState).ReadToEnumerable<GetNextStructureStatesOutputDto>();
    }

    /// <summary>
    /// Возвращает список состояний из которых можно перейти в данное состояние, depreacted
    /// </summary>
    [IgnoreApiExceptVersionTo("1.0")]
    [Obsolete("Метод устарел и не используется")]
    [HttpGet("get-prev-structure-states")]
    public IEnumerable<GetPrevStructureStatesOutputDto> GetPrevStructureStates(int idStructure, int idCurrentState)
    {
        return _configEffectivity.GetPrevStructureStates(idStructure, idCurrentState).ReadToEnumerable<GetPrevStructureStatesOutputDto>();
    }

    /// <summary>
    /// Возвращает роли, держатели которых могут инициировать переход по указанной связи, depreacted
    /// </summary>
    [IgnoreApiExceptVersionTo("1.0")]
    [Obsolete("Метод устарел и не используется")]
    [HttpGet("get-structure-state-transit-roles")]
    public IEnumerable<GetStructureStateTransitRolesOutputDto> GetStructureStateTransitRoles(int idTransition)
    {
        return _configEffectivity.GetStructureStateTransitRoles(idTransition).ReadToEnumerable<GetStructureStateTransitRolesOutputDto>();
    }

    /// <summary>
    /// Возвращает экземпляры типа эффективности который определен в этом типе структуры, depreacted
    /// </summary>
    [IgnoreApiExceptVersionTo("1.0")]
    [Obsolete("Метод устарел и не используется")]
    [HttpGet("get-structure-occurrences")]
    public IEnumerable<GetStructureOccurrencesOutputDto> GetStructureOccurrences(int idStructure)
    {
        return _configEffectivity.GetStructureOccurrences(idStructure).ReadToEnumerable<GetStructureOccurrencesOutputDto>();
    }

    /// <summary>
    /// Возвращает типы структуры имеющие тип эффективности, depreacted
    /// </summary>
    [IgnoreApiExceptVersionTo("1.0")]
    [Obsolete("Метод устарел и не используется")]
    [HttpGet("get-type-structures-of-type")]
    public IEnumerable<GetTypeStructuresOfTypeOutputDto> GetTypeStructuresOfType(int idType)
    {
        return _configEffectivity.GetTypeStructuresOfType(idType).ReadToEnumerable<GetTypeStructuresOfTypeOutputDto>();
    }

    /// <summary>
    /// Возвращает тип эффективности для указанного типа структуры
    /// </summary>
    [HttpGet("get-types-effectivity-of-type")]
    public IEnumerable<GetTypesEffectivityOfTypeOutputDto> GetTypesEffectivityOfType(int idType)
    {
        // Takes the structure type id and may return several rows, so an empty list means the type
        // has no effectivity types.
        return _configEffectivity.GetTypesEffectivityOfType(idType).ReadToEnumerable<GetTypesEffectivityOfTypeOutputDto>();
    }

    /// <summary>
    /// Добавляет тип эффективности для указанного типа структуры
    /// </summary>
    [HttpPost("add-type-effectivity-to-type")]
    public int AddTypeEffectivityToType(AddTypeEffectivityToTypeInputDto args)
    {
        // The integer produced by the contract is passed through to the caller unchanged.
        return _configEffectivity.AddTypeEffectivityToType(args.IdType, args.IdEffectivity);
    }

    /// <summary>
    /// Изменяет параметры копирования типа эффективности для указанного типа структуры
    /// </summary>
    [HttpPost("update-type-effectivity-for-type")]
    public IActionResult UpdateTypeEffectivityForType(UpdateTypeEffectivityForTypeInputDto args)
    {
        // This action takes one copy flag, whereas the copy-options action below sets the version
        // and copy flags separately.
        _configEffectivity.UpdateTypeEffectivityForType(args.IdType, args.IdEffectivity, args.OnCreateDoCopy);
        return Ok();
    }

    /// <summary>
    /// Удаляет тип эффективности для указанного типа структуры
    /// </summary>
    [HttpDelete("delete-type-effectivity-from-type")]
    public IActionResult DeleteTypeEffectivityFromType(DeleteTypeEffectivityFromTypeInputDto args)
    {
        _configEffectivity.DeleteTypeEffectivityFromType(args.IdType, args.IdEffectivity);
        return Ok();
    }

    /// <summary>
    /// Возвращает доступы типа эффективности для типа структуры
    /// </summary>
    [HttpGet("get-effectivity-of-type-acl")]
    public IEnumerable<GetEffectivityOfTypeACLOutputDto> GetEffectivityOfTypeACL(int idType, int idEffectivity)
    {
        // The ACL is read for one structure type and effectivity type pair; both identifiers are
        // required.
        return _configEffectivity.GetEffectivityOfTypeACL(idType, idEffectivity).ReadToEnumerable<GetEffectivityOfTypeACLOutputDto>();
    }

    /// <summary>
    /// Указывает какой атрибут будет устанавливаться при установке связи определяющей документ
    /// </summary>
    [HttpPost("set-attribute-for-link-determination-doc")]
    public IActionResult SetAttributeForLinkDeterminationDoc(SetAttributeForLinkDeterminationDocInputDto args)
    {
        // A setting is keyed by relation type and document; the attribute is the value stored for
        // that pair.
        _configEffectivity.SetAttributeForLinkDeterminationDoc(args.IdTypeRel, args.IdDoc, args.IdAttr);
        return Ok();
    }
    
    /// <summary>
    /// Удаляет связь с документом из установок связей определяющих документы
    /// </summary>
    [HttpDelete("del-attribute-for-link-determination-doc")]
    public IActionResult DelAttributeForLinkDeterminationDoc(DelAttributeForLinkDeterminationDocInputDto args)
    {
        // Deletion uses only the relation type and document, the same key that setting one uses,
        // so the attribute is not needed.
        _configEffectivity.DelAttributeForLinkDeterminationDoc(args.IdTypeRel, args.IdDoc);
        return Ok();
    }

    /// <summary>
    /// Устанавливает доступ роли к объектам типа структуры, к объектам данного типа эффективности, к предметной области которого относится роль, в данном состоянии
    /// </summary>
    [HttpPost("set-type-state-effectivity-access")]
    public IActionResult SetTypeStateEffectivityAccess(SetTypeStateEffectivityAccessInputDto args)
    {
        // Access is granted per role name for one combination of structure type, state and
        // effectivity type.
        _configEffectivity.SetTypeStateEffectivityAccess(args.TypeId, args.StateId, args.EffTypeId, args.RoleName, args.Access);
        return Ok();
    }
    
    /// <summary>
    /// Устанавливает параметры копирования типа эффективности для указанного типа структуры
    /// </summary>
    [HttpPost("set-type-effectivity-copy-options")]
    public IActionResult SetTypeEffectivityCopyOptions(SetTypeEffectivityCopyOptionsInputDto args)
    {
        // Both copy flags are passed on every call, so each call overwrites both settings
        // together.
        _configEffectivity.SetTypeEffectivityCopyOptions(args.TypeId, args.EffectivityId, args.CopyOnCreateVersion, args.CopyOnCreateCopy);
        return Ok();
    }
}
