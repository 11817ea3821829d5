using System;
using System.Collections.Generic;

using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Attributes;

using Asp.Versioning;

using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ConfigServer
{
    /// <summary>
    /// Конфигурация эффективности
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiVersion("1.0")]
    public class ConfigEffectivityController : ApiController
    {
        /// <summary>
        /// This is the only dependency. Every action delegates to it and adds no logic of its own.
        /// </summary>
        private readonly IConfigEffectivityContract _configEffectivity;

        public ConfigEffectivityController(IConfigEffectivityContract configEffectivity)
        {
            // The instance is supplied by dependency injection. The controller does not check it
            // for null.
            _configEffectivity = configEffectivity;
        }

        #region Методы для вкладки "Типы эффективности"
        /// <summary>
        /// Создает новый тип эффективности. Устанавливает возможность конечного состава по умолчанию.
        /// Стандартные права для ролей-участников по умолчанию:
        ///  - Инициатор: Read, Update, Delete;
        ///  - Администратор системы: Read, Update, Delete;
        ///  - Продукт: Read (строка для обозначения ролей-продуктов генерируется на основе комбинации имен всех доступных состояний продукта данного типа).
        /// </summary>
        /// <param name="args">Аргументы метода:
        ///  - Name: имя типа эффективности.
        /// </param>
        /// <returns>ИД созданного типа эффективности.</returns>
        [HttpPost("new-effectivity-type")]
        public int NewEffectivityType(NewEffectivityTypeInputDto args)
        {
            // The integer returned by the contract goes straight out as the response body. Clients
            // need this id for the other calls that take IdEff, so the return type cannot become
            // IActionResult without breaking them.
            return _configEffectivity.NewEffectivityType(args.Name);
        }

        /// <summary>
        /// Изменяет имя типа эффективности.
        /// </summary>
        /// <param name="args">Аргументы метода:
        ///  - IdEff: ид типа эффективности;
        ///  - NewName: новое имя типа эффективности.
        /// </param>
        [HttpPost("rename-effectivity-type")]
        public IActionResult RenameEffectivityType(RenameEffectivityTypeInputDto args)
        {
            // The action returns 200 only after the contract call has finished without throwing.
            // Any exception from the contract leaves this method before Ok is reached. The same
            // holds for every void-style action in this controller.
            _configEffectivity.RenameEffectivityType(args.IdEff, args.NewName);
            return Ok();
        }

        /// <summary>
        /// Удаляет тип эффективности.
        /// </summary>
        /// <param name="args">Аргументы метода:
        ///  - IdEff: ид типа эффективности.
        /// </param>
        [HttpDelete("del-effectivity-type")]
        public IActionResult DelEffectivityType(DelEffectivityTypeInputDto args)
        {
            // With [ApiController], a complex-type parameter like this DTO is bound from the
            // request body, even on an HTTP DELETE. Clients must send IdEff in a JSON body, not in
            // the query string. The same applies to every other DELETE action in this controller.
            _configEffectivity.DelEffectivityType(args.IdEff);
            return Ok();
        }

        /// <summary>
        /// Изменяет признак возможности конечного состава для типа эффективности.
        /// </summary>
        /// <param name="args">Аргументы метода:
        ///  - IdEff: ид типа эффективности.
        ///  - CanSetRefEndProduct: флаг (1/0).
        /// </param>
        [HttpPost("set-can-ref-end-product-eff")]
        public IActionResult SetCanRefEndProductEff(SetCanRefEndProductEffInputDto args)
        {
            // CanSetRefEndProduct is passed through as received. The summary describes it as a 1/0
            // flag, and any other value reaches the contract unchanged.
            _configEffectivity.SetCanRefEndProductEff(args.IdEff, args.CanSetRefEndProduct);
            return Ok();
        }

        /// <summary>
        /// Добавляет атрибут типа эффективности.
        /// </summary>
        /// <param name="args">Аргументы метода:
        ///  - EffTypeName: имя типа эффективности,
        ///  - AttrName: имя атрибута.
        /// </param>
        [HttpPost("add-eff-type-attribute")]
        public IActionResult AddEffTypeAttribute(AddEffTypeAttributeInputDto args)
        {
            // Both the effectivity type and the attribute are addressed by name here, unlike the
            // id-based calls above. Renaming an effectivity type changes the name callers must
            // pass.
            _configEffectivity.AddEffTypeAttribute(args.EffTypeName, args.AttrName);
            return Ok();
        }

        /// <summary>
        /// Удаляет атрибут типа эффективности.
        /// </summary>
        /// <param name="args">Аргументы метода:
        ///  - EffTypeName: имя типа эффективности;
        ///  - AttrName: имя атрибута.
        /// </param>
        [HttpDelete("del-eff-type-attribute")]
        public IActionResult DelEffTypeAttribute(DelEffTypeAttributeInputDto args)
        {
            // Both the effectivity type and the attribute are identified by name, just as in
            // AddEffTypeAttribute.
            _configEffectivity.DelEffTypeAttribute(args.EffTypeName, args.AttrName);
            return Ok();
        } 
        #endregion

        #region Методы для вкладки "Типы эффективности для типов объектов"

        /// <summary>
        /// Производит выборку состояний состава данного типа.
        /// </summary>
        /// <param name="idStructure">ИД типа состава.</param>
        /// <returns>Результат выполнения запроса:
        ///  - Id: ИД состояния;
        ///  - Name: имя состояния;
        ///  - Flags: флаги. Битовая комбинация значений:
        ///           • Xcl_State_IsInitial;
        ///           • Xcl_State_IsFinal.
        ///  - Order: порядок следования состояний состава.
        /// </returns>
        [Obsolete("Метод устарел и не используется")]
        [IgnoreApiExceptVersionTo("1.0")]
        [HttpGet("get-structure-states")]
        public IEnumerable<GetStructureStatesOutputDto> GetStructureStates(int idStructure)
        {
            // Every legacy read method here follows one pattern. The contract call returns a raw
            // query result, and ReadToEnumerable turns it into the endpoint's output DTO. The
            // DTO's members must keep matching the columns listed in the summary, or the response
            // shape changes for callers.
            return _configEffectivity.GetStructureStates(idStructure).ReadToEnumerable<GetStructureStatesOutputDto>();
        }

        /// <summary>
        /// Производит выборку прав доступа по состоянию для данного состава.
        /// </summary>
        /// <param name="idStructure">ИД типа состава.</param>
        /// <param name="idState">ИД состояния.</param>
        /// <returns>Результат выполнения запроса:
        ///  - Id: ИД роли;
        ///  - Name: имя роли;
        ///  - Access: права доступа. Битовая комбинация значений:
        ///            • Xcl_Access_Read;
        ///            • Xcl_Access_Update;
        ///            • Xcl_Access_Delete.
        /// </returns>
        [Obsolete("Метод устарел и не используется")]
        [IgnoreApiExceptVersionTo("1.0")]
        [HttpGet("get-structure-state-acl")]
        public IEnumerable<GetStructureStateACLOutputDto> GetStructureStateACL(int idStructure, int idState)
        {
            // Access is returned as the bit combination listed in the summary, not as separate
            // flags. Callers must test individual bits.
            return _configEffectivity.GetStructureStateACL(idStructure, idState).ReadToEnumerable<GetStructureStateACLOutputDto>();
        }

        /// <summary>
        /// Производит выборку возможных следующих состояний для данного состава.
        /// </summary>
        /// <param name="idStructure">ИД типа состава.</param>
        /// <param name="idCurrentState">ИД текущего состояния.</param>
        /// <returns>Результат выполнения запроса:
        ///  - Id: ИД состояния;
        ///  - Name: имя состояния.
        /// </returns>
        [Obsolete("Метод устарел и не используется")]
        [IgnoreApiExceptVersionTo("1.0")]
        [HttpGet("get-next-structure-states")]
        public IEnumerable<GetNextStructureStatesOutputDto> GetNextStructureStates(int idStructure, int idCurrentState)
        {
            // This and the next method differ only in direction, next or previous. Both take the
            // current state id and return the same two-column shape.
            return _configEffectivity.GetNextStructureStates(idStructure, idCurrentState).ReadToEnumerable<GetNextStructureStatesOutputDto>();
        }

        /// <summary>
        /// Производит выборку возможных предыдущих состояний для данного состава.
        /// </summary>
        /// <param name="idStructure">ИД типа состава.</param>
        /// <param name="idCurrentState">ИД текущего состояния.</param>
        /// <returns>Результат выполнения запроса:
        ///  - Id: ИД состояния;
        ///  - Name: имя состояния.
        /// </returns>
        [Obsolete("Метод устарел и не используется")]
        [IgnoreApiExceptVersionTo("1.0")]
        [HttpGet("get-prev-structure-states")]
        public IEnumerable<GetPrevStructureStatesOutputDto> GetPrevStructureStates(int idStructure, int idCurrentState)
        {
            return _configEffectivity.GetPrevStructureStates(idStructure, idCurrentState).ReadToEnumerable<GetPrevStructureStatesOutputDto>();
        }

        /// <summary>
        /// Производит выборку ролей для перехода для данного состава.
        /// </summary>
        /// <param name="idTransition">ИД перехода.</param>
        /// <returns>Результат выполнения запроса:
        ///  - Id: ИД роли для перехода;
        ///  - Name: имя роли для перехода;
        ///  - CanExec: признак возможности перейти в состояние, связанное с данным переходом.
        /// </returns>
        [Obsolete("Метод устарел и не используется")]
        [IgnoreApiExceptVersionTo("1.0")]
        [HttpGet("get-structure-state-transit-roles")]
        public IEnumerable<GetStructureStateTransitRolesOutputDto> GetStructureStateTransitRoles(int idTransition)
        {
            // This method is keyed by transition id alone. The composition type is not passed in.
            return _configEffectivity.GetStructureStateTransitRoles(idTransition).ReadToEnumerable<GetStructureStateTransitRolesOutputDto>();
        }

        /// <summary>
        /// Производит выборку вхождений для данного состава.
        /// </summary>
        /// <param name="idStructure">ИД типа состава.</param>
        /// <returns>Результат выполнения запроса:
        ///  - IdType: ИД типа;
        ///  - IdRelType: ИД типа отношения;
        ///  - State: состояние.
        /// </returns>
        [Obsolete("Метод устарел и не используется")]
        [IgnoreApiExceptVersionTo("1.0")]
        [HttpGet("get-structure-occurrences")]
        public IEnumerable<GetStructureOccurrencesOutputDto> GetStructureOccurrences(int idStructure)
        {
            return _configEffectivity.GetStructureOccurrences(idStructure).ReadToEnumerable<GetStructureOccurrencesOutputDto>();
        }

        /// <summary>
        /// Производит выборку типов состава для данного типа.
        /// </summary>
        /// <param name="idType">ИД типа.</param>
        /// <returns>Результат выполнения запроса:
        ///  - Id: ИД определения связывающей состав;
        ///  - TypeRelId: ИД типа отношения;
        ///  - TypeRelName: имя типа отношения;
        ///  - TypeObjId: ИД объекта типа отношения;
        ///  - TypeObjName: имя объекта типа отношения;
        ///  - Acl: признак использования ACL. Битовая комбинация значений:
        ///         • Xcl_ACL_DENY_DELETE;
        ///         • Xcl_ACL_DENY_UPDATE;
        ///         • Xcl_ACL_DENY_CREATE;
        ///         • Xcl_ACL_INSERT;
        ///         • Xcl_ACL_USER.
        /// </returns>
        [Obsolete("Метод устарел и не используется")]
        [IgnoreApiExceptVersionTo("1.0")]
        [HttpGet("get-type-structures-of-type")]
        public IEnumerable<GetTypeStructuresOfTypeOutputDto> GetTypeStructuresOfType(int idType)
        {
            // Acl is a bit combination of the values listed in the summary. It is passed to the
            // client undecoded.
            return _configEffectivity.GetTypeStructuresOfType(idType).ReadToEnumerable<GetTypeStructuresOfTypeOutputDto>();
        }

        /// <summary>
        /// Производит выборку типов эффективности, привязанных к типу.
        /// </summary>
        /// <param name="idType">ИД типа.</param>
        /// <returns>Результат выполнения запроса:
        ///  - Id: ИД конфигурации эффективности;
        ///  - EffectivityId: ИД типа эффективности;
        ///  - EffectivityName: имя типа эффективности;
        ///  - ConfCanCreateEndProduct: признак "Может иметь конечный состав";
        ///  - OnCreateDoCopy: признак копирования эффективности при создании копии объекта;
        ///  - OnCreateVersion: признак копирования эффективности при создании новой версии объекта.
        /// </returns>
        [HttpGet("get-types-effectivity-of-type")]
        public IEnumerable<GetTypesEffectivityOfTypeOutputDto> GetTypesEffectivityOfType(int idType)
        {
            // This endpoint is not marked obsolete and stays in the current API, unlike the
            // composition-state reads above.
            return _configEffectivity.GetTypesEffectivityOfType(idType).ReadToEnumerable<GetTypesEffectivityOfTypeOutputDto>();
        }

        /// <summary>
        /// Добавляет типу тип эффекивности. Эффективность добавляется со стандартными настройками копирования при создании новой версии и с признаком "Может иметь конечный состав" в Ложь.
        /// </summary>
        /// <param name="args">Аргументы метода:
        ///  - IdType: ИД типа;
        ///  - IdEffectivity: ИД типа эффективности.
        /// </param>
        /// <returns>ИД конфигурации.</returns>
        [HttpPost("add-type-effectivity-to-type")]
        public int AddTypeEffectivityToType(AddTypeEffectivityToTypeInputDto args)
        {
            // The returned configuration id is what other calls receive as an effectivity
            // assignment id. SetTypeEffectivityCopyOptions, for example, takes it as
            // EffectivityId. It is not the effectivity type id that was passed in.
            return _configEffectivity.AddTypeEffectivityToType(args.IdType, args.IdEffectivity);
        }

        /// <summary>
        /// Изменяет настройки для указанной эффективности объекта.
        /// </summary>
        /// <param name="args">Аргументы метода:
        ///  - IdType: ИД типа;
        ///  - IdEffectivity: ИД типа эффективности;
        ///  - OnCreateDoCopy: признак копирования эффективности при создании копии объекта.
        /// </param>
        [HttpPost("update-type-effectivity-for-type")]
        public IActionResult UpdateTypeEffectivityForType(UpdateTypeEffectivityForTypeInputDto args)
        {
            // Only the copy-on-create-copy flag is changed through this call. The
            // copy-on-new-version behaviour is set only through SetTypeEffectivityCopyOptions.
            _configEffectivity.UpdateTypeEffectivityForType(args.IdType, args.IdEffectivity, args.OnCreateDoCopy);
            return Ok();
        }

        /// <summary>
        /// Удаляет эффективность объекта.
        /// </summary>
        /// <param name="args">Аргументы метода:
        ///  - IdType: ИД типа;
        ///  - IdEffectivity: ИД типа эффективности.
        /// </param>
        [HttpDelete("delete-type-effectivity-from-type")]
        public IActionResult DeleteTypeEffectivityFromType(DeleteTypeEffectivityFromTypeInputDto args)
        {
            _configEffectivity.DeleteTypeEffectivityFromType(args.IdType, args.IdEffectivity);
            return Ok();
        }

        /// <summary>
        /// Производит выборку ACL типа эффективности для заданного типа объекта.
        /// </summary>
        /// <param name="idType">ИД типа;</param>
        /// <param name="idEffectivity">ИД типа эффективности.</param>
        /// <returns>Результат выполнения запроса:
        ///  - Xcl_Lbt_ID: ИД типа эффективности;
        ///  - Xcl_Lbt_link_type_ID: ИД типа типа объекта ИД типа эффективности;
        ///  - Xcl_Type_ID: ИД типа;
        ///  - Xcl_Lbt_Id: ИД ИД типа эффективности;
        ///  - Xcl_Role_ID: ИД роли;
        ///  - Xcl_Role_Name: имя роли;
        ///  - Xcl_Access: права доступа;
        ///  - Default_Access: флаг использования прав доступа по умолчанию;
        ///  - Xcl_Owner: владелец.
        /// </returns>
        [HttpGet("get-effectivity-of-type-acl")]
        public IEnumerable<GetEffectivityOfTypeACLOutputDto> GetEffectivityOfTypeACL(int idType, int idEffectivity)
        {
            // Default_Access tells the client whether the role uses the default rights or its own
            // Xcl_Access value. Both come back in the same row.
            return _configEffectivity.GetEffectivityOfTypeACL(idType, idEffectivity).ReadToEnumerable<GetEffectivityOfTypeACLOutputDto>();
        }

        /// <summary>
        /// Устанавливает заданный атрибут в качестве номера документа для заданного связанного документа для типа состава данного типа.
        /// </summary>
        /// <param name="args">Аргументы метода:
        ///  - IdTypeRel: ИД типа состава;
        ///  - IdDoc: ИД связанного документа;
        ///  - IdAttr: ИД атрибута.
        /// </param>
        [HttpPost("set-attribute-for-link-determination-doc")]
        public IActionResult SetAttributeForLinkDeterminationDoc(SetAttributeForLinkDeterminationDocInputDto args)
        {
            // Setting and clearing the document-number attribute are separate calls. Clearing
            // needs only the composition type and the document, so at most one attribute is
            // addressed per document and composition type.
            _configEffectivity.SetAttributeForLinkDeterminationDoc(args.IdTypeRel, args.IdDoc, args.IdAttr);
            return Ok();
        }

        /// <summary>
        /// Снимает заданный атрибут в качестве номера документа для заданного связанного документа для типа состава данного типа.
        /// </summary>
        /// <param name="args">Аргументы метода:
        ///  - IdTypeRel: ИД типа состава;
        ///  - IdDoc: ИД связанного документа.
        /// </param>
        [HttpDelete("del-attribute-for-link-determination-doc")]
        public IActionResult DelAttributeForLinkDeterminationDoc(DelAttributeForLinkDeterminationDocInputDto args)
        {
            // No attribute id is needed, because the pair of composition type and linked document
            // identifies what is removed.
            _configEffectivity.DelAttributeForLinkDeterminationDoc(args.IdTypeRel, args.IdDoc);
            return Ok();
        }

        /// <summary>
        /// Устанавливает права доступа для роли на объект связанный с заданным состоянием, заданным типом эффективности и заданным типом.
        /// </summary>
        /// <param name="args">Аргументы метода:
        ///  - TypeId: ИД типа;
        ///  - StateId: ИД состояния;
        ///  - EffTypeId: ИД типа эффективности;
        ///  - RoleName: имя роли;
        ///  - Access: права доступа;
        /// </param>
        [HttpPost("set-type-state-effectivity-access")]
        public IActionResult SetTypeStateEffectivityAccess(SetTypeStateEffectivityAccessInputDto args)
        {
            // The role is addressed by name, while the type, state and effectivity type are
            // addressed by id. A role rename on the caller's side therefore changes which role
            // this call targets.
            _configEffectivity.SetTypeStateEffectivityAccess(args.TypeId, args.StateId, args.EffTypeId, args.RoleName, args.Access);
            return Ok();
        }

        /// <summary>
        /// Устанавливает настройку копирования объекта или создания новой версии объекта.
        /// </summary>
        /// <param name="args">Аргументы метода:
        ///  - TypeId: ИД типа;
        ///  - EffectivityId: ИД присвоения типа эффективности типу;
        ///  - CopyOnCreateVersion: поведение для эффективности при создании новой версии объекта.
        ///  - CopyOnCreateCopy: поведение для эффективности при создании копии объекта.
        /// </param>
        [HttpPost("set-type-effectivity-copy-options")]
        public IActionResult SetTypeEffectivityCopyOptions(SetTypeEffectivityCopyOptionsInputDto args)
        {
            // The second argument identifies the assignment of an effectivity type to an object
            // type. It is the id returned by AddTypeEffectivityToType, not the effectivity type id
            // used by UpdateTypeEffectivityForType and DeleteTypeEffectivityFromType.
            _configEffectivity.SetTypeEffectivityCopyOptions(args.TypeId, args.EffectivityId, args.CopyOnCreateVersion, args.CopyOnCreateCopy);
            return Ok();
        }

        #endregion
    }
}
