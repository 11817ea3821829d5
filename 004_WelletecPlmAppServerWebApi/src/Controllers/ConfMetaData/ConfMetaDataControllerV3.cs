using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Common;
using Asp.Versioning;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ConfMetaData
{
    /// <summary>
    /// Управление конфигурацией.
    /// </summary>
    [Tags("ConfMetaData")]
    [ApiVersion("3.0")]
    [ApiVersion("4.0")]
    [ApiVersion("5.0")]
    public class ConfMetaDataControllerV3 : ConfMetaDataControllerV2
    {
        /// <summary>
        /// Every action delegates to the contract held by the base class, and this type adds no
        /// state of its own.
        /// </summary>
        public ConfMetaDataControllerV3(IConfMetaDataContract metaDataSystem) : base(metaDataSystem)
        {
        }

        /// <summary>
        /// Установка переопределения типа атрибута типа 
        /// </summary>
        /// <param name="item">Объект установки переопределения</param>
        /// <returns></returns>
        [HttpPost("override-type-attribute")]
        public IActionResult SetOverrideTypeAndAttribute(SetOverrideTypeAndAttributeInputDto item)
        {
            // All override fields go to the contract exactly as received, and nothing is validated
            // at this level.
            _metaDataSystem.SetOverrideTypeAndAttribute(item.TypeName, item.AttributeName, item.DefaultValue, item.List, item.OnlyListItems, item.Description);
            return Ok();
        }

        /// <summary>
        /// Удаление переопределения типа атрибута типа 
        /// </summary>
        /// <param name="item">Объект удаления переопределения</param>
        /// <returns></returns>
        [HttpDelete("override-type-attribute")]
        public IActionResult DeleteOverrideTypeAndAttribute(DeleteOverrideTypeAndAttributeInputDto item)
        {
            // Removal is keyed by type name and attribute name only, so it clears that whole
            // override, not a single field of it.
            _metaDataSystem.DeleteOverrideTypeAndAttribute(item.TypeName, item.AttributeName);
            return Ok();
        }

        /// <summary>
        /// Получение переопределения типа атрибута типа 
        /// </summary>
        /// <param name="typeName">Имя типа</param>
        /// <param name="attributeName">Имя атрибута</param>
        /// <returns>Объект переопределения атрибута типа</returns>
        [HttpGet("override-type-attribute")]
        public ActionResult<GetOverrideTypeAndAttributeOutputDto> GetOverrideTypeAndAttribute(string typeName, string attributeName)
        {
            // First() needs at least one row from the reader. When no override exists, it throws
            // InvalidOperationException, which this action does not catch. Any rows after the
            // first are ignored.
            return Ok(_metaDataSystem.GetOverrideTypeAndAttribute(typeName, attributeName).ReadToEnumerable<GetOverrideTypeAndAttributeOutputDto>().First());
        }

        /// <summary>
        /// Установка переопределения типа измерения для атрибута типа 
        /// </summary>
        /// <param name="item">Объект установки переопределения</param>
        /// <returns></returns>
        [HttpPost("override-type-attribute-measurement")]
        public IActionResult SetOverrideTypeAndAttributeMeasurement(SetOverrideTypeAndAttributeMeasurementInputDto item)
        {
            _metaDataSystem.SetOverrideTypeAndAttributeMeasurement(item.TypeName, item.AttributeName, item.MeasureGuid, item.MeasureIsDefault);
            return Ok();
        }

        /// <summary>
        /// Удаление переопределения типа измерения для атрибута типа 
        /// </summary>
        /// <param name="item">Объект удаления переопределения</param>
        /// <returns></returns>
        [HttpDelete("override-type-attribute-measurement")]
        public IActionResult DeleteOverrideTypeAndAttributeMeasurement(DeleteOverrideTypeAndAttributeMeasurementInputDto item)
        {
            // The measure guid is part of the key, so each call removes one measurement override
            // and leaves the others for the attribute.
            _metaDataSystem.DeleteOverrideTypeAndAttributeMeasurement(item.TypeName, item.AttributeName, item.MeasureGuid);
            return Ok();
        }

        /// <summary>
        /// Получение переопределений типа измерения для атрибута типа 
        /// </summary>
        /// <param name="typeName">Имя типа</param>
        /// <param name="attributeName">Имя атрибута</param>
        /// <returns>Получение переопределений типа измерения для атрибута типа </returns>
        [HttpGet("override-type-attribute-measurement")]
        public ActionResult<IEnumerable<GetOverrideTypeAndAttributeMeasurementOutputDto>> GetOverrideTypeAndAttributeMeasurement(string typeName, string attributeName)
        {
            // ToList reads every row, so an attribute with no measurement overrides gives an empty
            // list, not an error.
            return Ok(_metaDataSystem.GetOverrideTypeAndAttributeMeasurement(typeName, attributeName).ReadToEnumerable<GetOverrideTypeAndAttributeMeasurementOutputDto>().ToList());
        }

        /// <summary>
        /// Получение переопределений типа измерения для атрибута типа 
        /// </summary>
        /// <param name="typeName">Имя типа</param>
        /// <param name="attributeName">Имя атрибута</param>
        /// <returns>Получение переопределений типа измерения для атрибута типа </returns>
        [ProducesResponseType(typeof(IEnumerable<GetOverrideTypeAndAttributeMeasurementOutputDto_V5>), 200)]
        [MapToApiVersion("5.0")]
        [HttpGet("override-type-attribute-measurement")]
        public ActionResult<IEnumerable<GetOverrideTypeAndAttributeMeasurementOutputDto_V5>> GetOverrideTypeAndAttributeMeasurement_V5(string typeName, string attributeName)
        {
            // This uses the same route and contract call as the action above, and only the row
            // shape differs. The _V5 DTO is produced only for requests resolved to version 5.0.
            return Ok(_metaDataSystem.GetOverrideTypeAndAttributeMeasurement(typeName, attributeName).ReadToEnumerable<GetOverrideTypeAndAttributeMeasurementOutputDto_V5>().ToList());
        }

        /// <summary>
        /// Установка переопределения типа связанного типа для атрибута связи
        /// </summary>
        /// <param name="item">Объект установки переопределения</param>
        /// <returns></returns>
        [HttpPost("override-type-type-link-attr")]
        public IActionResult SetOverrideTypesAndLinkAttr(SetOverrideTypesAndLinkAttrInputDto item)
        {
            // This override is keyed by the type-to-type link id, not by type name. Otherwise it
            // carries the same fields as the type attribute override.
            _metaDataSystem.SetOverrideTypesAndLinkAttrs(item.TypeTypeLinkId, item.AttributeName, item.DefaultValue, item.List, item.OnlyListItems, item.Description);
            return Ok();
        }

        /// <summary>
        /// Удаление переопределения типа связанного типа для атрибута связи
        /// </summary>
        /// <param name="item">Объект удаления переопределения</param>
        /// <returns></returns>
        [HttpDelete("override-type-type-link-attr")]
        public IActionResult DeleteOverrideTypeAndLinkAttr(DeleteOverrideTypeAndLinkAttrInputDto item)
        {
            // Removal is keyed by link id and attribute name and clears that whole override.
            _metaDataSystem.DeleteOverrideTypeAndLinkAttr(item.TypeTypeLinkId, item.AttributeName);
            return Ok();
        }

        /// <summary>
        /// Получение переопределения типа связанного типа для атрибута связи
        /// </summary>
        /// <param name="typeTypeLinkId">Id связи типа с типом</param>
        /// <param name="attributeName">Имя атрибута</param>
        /// <returns>переопределения типа связанного типа для атрибута связи</returns>
        [HttpGet("override-type-type-link-attr")]
        public ActionResult<GetOverrideTypeAndLinkAttrOutputDto> GetOverrideTypeAndLinkAttr(int typeTypeLinkId, string attributeName)
        {
            // As with the type attribute override, First() throws when the contract returns no row
            // for this link id and attribute, and extra rows are dropped.
            return Ok(_metaDataSystem.GetOverrideTypeAndLinkAttr(typeTypeLinkId, attributeName).ReadToEnumerable<GetOverrideTypeAndLinkAttrOutputDto>().First());
        }

        /// <summary>
        /// Установка переопределения типа измерения для атрибута связи типа с типом
        /// </summary>
        /// <param name="item">Объект установки переопределения</param>
        /// <returns></returns>
        [HttpPost("override-type-type-link-attr-measurement")]
        public IActionResult SetOverrideTypeAndLinkAttrMeasurement(SetOverrideTypeAndLinkAttrMeasurementInputDto item)
        {
            _metaDataSystem.SetOverrideTypeAndLinkAttrMeasurement(item.TypeTypeLinkId, item.AttributeName, item.MeasureGuid, item.MeasureIsDefault);
            return Ok();
        }

        /// <summary>
        /// Удаление переопределения типа измерения для атрибута связи типа с типом
        /// </summary>
        /// <param name="item">Объект удаления переопределения</param>
        /// <returns></returns>
        [HttpDelete("override-type-type-link-attr-measurement")]
        public IActionResult DeleteOverrideTypeAndLinkAttrMeasurement(DeleteOverrideTypeAndLinkAttrMeasurementInputDto item)
        {
            // The measure guid narrows removal to a single measurement override on the link
            // attribute.
            _metaDataSystem.DeleteOverrideTypeAndLinkAttrMeasurement(item.TypeTypeLinkId, item.AttributeName, item.MeasureGuid);
            return Ok();
        }

        /// <summary>
        /// Получение переопределения типа измерения для атрибута связи типа с типом
        /// </summary>
        /// <param name="typeTypeLinkId">Id связи типа с типом</param>
        /// <param name="attributeName">Имя атрибута</param>
        /// <returns>переопределения типа измерения для атрибута связи типа типом</returns>
        [HttpGet("override-type-type-link-attr-measurement")]
        public ActionResult<IEnumerable<GetOverrideTypeAndLinkAttrMeasurementOutputDto>> GetOverrideTypeAndLinkAttrMeasurement(int typeTypeLinkId, string attributeName)
        {
            // ToList reads every row, so no overrides gives an empty list.
            return Ok(_metaDataSystem.GetOverrideTypeAndLinkAttrMeasurement(typeTypeLinkId, attributeName).ReadToEnumerable<GetOverrideTypeAndLinkAttrMeasurementOutputDto>().ToList());
        }

        /// <summary>
        /// Получение переопределения типа измерения для атрибута связи типа с типом
        /// </summary>
        /// <param name="typeTypeLinkId">Id связи типа с типом</param>
        /// <param name="attributeName">Имя атрибута</param>
        /// <returns>переопределения типа измерения для атрибута связи типа типом</returns>
        [ProducesResponseType(typeof(IEnumerable<GetOverrideTypeAndLinkAttrMeasurementOutputDto_V5>), 200)]
        [MapToApiVersion("5.0")]
        [HttpGet("override-type-type-link-attr-measurement")]
        public ActionResult<IEnumerable<GetOverrideTypeAndLinkAttrMeasurementOutputDto_V5>> GetOverrideTypeAndLinkAttrMeasurement_V5(int typeTypeLinkId, string attributeName)
        {
            // This is the version 5.0 counterpart of the action above. The contract call is
            // identical and only the projected DTO type changes.
            return Ok(_metaDataSystem.GetOverrideTypeAndLinkAttrMeasurement(typeTypeLinkId, attributeName).ReadToEnumerable<GetOverrideTypeAndLinkAttrMeasurementOutputDto_V5>().ToList());
        }

        /// <summary>
        /// Копирование между ролями прав на переходы состояний. При этом назначения в роли-приемнике, которые затрагивает процедура,
        /// в том числе и запрещающие, удаляются
        /// </summary>
        /// <param name="sourceRoleId">Id исходной роли</param>
        /// <param name="item">Объект копирования прав на переходы состояний</param>
        /// <returns></returns>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("roles/{sourceRoleId:int}/state-transitions-rights/copy")]
        public IActionResult CopyRoleStateTransitionsRights([FromRoute] int sourceRoleId, CopyRoleStateTransitionsRightsInputDto item)
        {
            // The source role comes from the route and the destination role from the body. On the
            // destination role, the contract replaces the transition rights this copy touches,
            // including denying ones. Only the two ids are passed, so the whole scope is decided
            // by the contract.
            _metaDataSystem.CopyRoleStateTransitionsRights(sourceRoleId, item.DestinationRoleId);
            return Ok();
        }

        /// <summary>
        /// Установка доступа представителя типа объекта в определённом состоянии для определённой роли
        /// </summary>
        /// <param name="typeName">Имя типа объекта</param>
        /// <param name="stateName">Имя состояния</param>
        /// <param name="roleName">Имя роли</param>
        /// <param name="item">Объект установки доступа</param>
        /// <returns></returns>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("types/{typeName}/states/{stateName}/roles/{roleName}/access")]
        public IActionResult SetRoleTypeStateAccessEx([FromRoute] string typeName, [FromRoute] string stateName, [FromRoute] string roleName, SetRoleTypeStateAccessExInputDto item)
        {
            // The contract takes both levels as short. The cast runs unchecked by default, so a
            // source value outside the short range wraps instead of raising an error. CanCreate
            // and CanDelete are passed through unchanged.
            _metaDataSystem.SetRoleTypeStateAccessEx(typeName, stateName, roleName, (short)item.DefaultLevel, (short)item.MaxLevel, item.CanCreate, item.CanDelete);
            return Ok();
        }

        /// <summary>
        /// Добавление типа связи между типами
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("add-type-link-ex-2")]
        public int AddTypeLinkEx2(AddTypeLinkEx2InputDto dto)
        {
            // The contract's int result is the response body itself, with no IActionResult
            // wrapper. The enum-typed settings are cast to int because the contract takes plain
            // ints.
            return _metaDataSystem.AddTypeLinkEx2(dto.ParentTypeName, dto.ChildTypeName, dto.LinkTypeName, dto.IsQuantity, (int)dto.MultiplicityRule, dto.IsTransferRights, (int)dto.ActionOnCreateVersion, (int)dto.ActionOnCreateCopy, dto.IsStructural, dto.IsOrdered);
        }

        /// <summary>
        /// Установка требования обязательного заполнения одним из переденного списка атрибутов типа
        /// </summary>
        /// <param name="typeName">Имя типа объекта</param>
        /// <param name="qualificationName">Имя требования</param>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("types/{typeName}/qualifications/{qualificationName}")]
        public IActionResult SetTypeQualification([FromRoute] string typeName, [FromRoute] string qualificationName)
        {
            // Only the type and qualification names are sent. The attribute list that satisfies
            // the requirement is not part of this call.
            _metaDataSystem.SetTypeQualification(typeName, qualificationName);
            return Ok();
        }

        /// <summary>
        /// Удалить требование обязательного заполнения одним из переданного списка атрибутов типа
        /// </summary>
        /// <param name="typeName">Имя типа объекта</param>
        /// <param name="qualificationName">Имя требования</param>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpDelete("types/{typeName}/qualifications/{qualificationName}")]
        public IActionResult DeleteTypeQualification([FromRoute] string typeName, [FromRoute] string qualificationName)
        {
            // This removes the requirement by type and qualification name only.
            _metaDataSystem.DeleteTypeQualification(typeName, qualificationName);
            return Ok();
        }

        /// <summary>
        /// Получение требований и атрибутов для типа объекта
        /// </summary>
        /// <returns>Список требований и атрибутов для типа объекта</returns>
        [ProducesResponseType(typeof(IEnumerable<TypeQualificationDto>), 200)]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("types/qualifications")]
        public ActionResult<IEnumerable<TypeQualificationDto>> GetTypeQualifications()
        {
            // No filter is applied, so qualifications for every type are returned in one list.
            return Ok(_metaDataSystem.GetTypeQualifications().ReadToEnumerable<TypeQualificationDto>().ToList());
        }

        /// <summary>
        /// Установка доступа роли из представителя типа объекта к атрибутам согласно состоянию
        /// </summary>
        /// <param name="typeName">Имя типа</param>
        /// <param name="stateName">Имя состояния</param>
        /// <param name="roleName">Имя роли</param>
        /// <param name="attributeName">Имя атрибута</param>
        /// <param name="item">Объект установки доступа</param>
        /// <returns></returns>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("types/{typeName}/states/{stateName}/roles/{roleName}/attributes/{attributeName}/access")]
        public IActionResult SetRoleTypeStateAttrAccess([FromRoute] string typeName, [FromRoute] string stateName, [FromRoute] string roleName, [FromRoute] string attributeName, SetRoleTypeStateAttrAccessInputDto item)
        {
            // The access level is narrowed to short for the contract, and the unchecked cast
            // carries the same wrap-around rule.
            _metaDataSystem.SetRoleTypeStateAttrAccess(typeName, stateName, roleName, attributeName, (short)item.AccessLevel);
            return Ok();
        }

        /// <summary>
        /// Удаление доступа роли из представителя типа объекта к атрибутам согласно состоянию
        /// </summary>
        /// <param name="typeName">Имя типа</param>
        /// <param name="stateName">Имя состояния</param>
        /// <param name="roleName">Имя роли</param>
        /// <param name="attributeName">Имя атрибута</param>
        /// <returns></returns>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpDelete("types/{typeName}/states/{stateName}/roles/{roleName}/attributes/{attributeName}/access")]
        public IActionResult DeleteRoleTypeStateAttrAccess([FromRoute] string typeName, [FromRoute] string stateName, [FromRoute] string roleName, [FromRoute] string attributeName)
        {
            // Removal is keyed by the same four route values that the matching PUT uses.
            _metaDataSystem.DeleteRoleTypeStateAttrAccess(typeName, stateName, roleName, attributeName);
            return Ok();
        }

        /// <summary>
        /// Установка доступа роли для заданного состояния объекта заданного типа
        /// </summary>
        /// <param name="parentTypeName">Имя родительского типа в связи</param>
        /// <param name="linkType">Наименование типа связи</param>
        /// <param name="childTypeName">Имя дочернего типа в связи</param>
        /// <param name="stateName">Имя состояния</param>
        /// <param name="roleName">Имя роли</param>
        /// <param name="attributeName">Имя атрибута</param>
        /// <param name="item">Объект установки доступа</param>
        /// <returns></returns>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("types/{parentTypeName}/links/{linkType}/child-types/{childTypeName}/states/{stateName}/roles/{roleName}/attributes/{attributeName}/access")]
        public IActionResult SetRoleTypeStateLinkAttrAccess([FromRoute] string parentTypeName, [FromRoute] string linkType, [FromRoute] string childTypeName, [FromRoute] string stateName, [FromRoute] string roleName, [FromRoute] string attributeName, SetRoleTypeStateLinkAttrAccessInputDto item)
        {
            // The route lists parent, link type, then child, but the contract call takes the child
            // type name before the link type. Keep the argument order as it is when editing either
            // side.
            _metaDataSystem.SetRoleTypeStateLinkAttrAccess(parentTypeName, childTypeName, linkType, stateName, roleName, attributeName, (short)item.AccessLevel);
            return Ok();
        }

        /// <summary>
        /// Удаление доступа роли для заданного состояния объекта заданного типа
        /// </summary>
        /// <param name="parentTypeName">Имя родительского типа в связи</param>
        /// <param name="linkType">Наименование типа связи</param>
        /// <param name="childTypeName">Имя дочернего типа в связи</param>
        /// <param name="stateName">Имя состояния</param>
        /// <param name="roleName">Имя роли</param>
        /// <param name="attributeName">Имя атрибута</param>
        /// <returns></returns>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpDelete("types/{parentTypeName}/links/{linkType}/child-types/{childTypeName}/states/{stateName}/roles/{roleName}/attributes/{attributeName}/access")]
        public IActionResult DeleteRoleTypeStateLinkAttrAccess([FromRoute] string parentTypeName, [FromRoute] string linkType, [FromRoute] string childTypeName, [FromRoute] string stateName, [FromRoute] string roleName, [FromRoute] string attributeName)
        {
            // As in the matching PUT, the contract receives the child type name before the link
            // type, unlike the order in the route template.
            _metaDataSystem.DeleteRoleTypeStateLinkAttrAccess(parentTypeName, childTypeName, linkType, stateName, roleName, attributeName);
            return Ok();
        }

        /// <summary>
        /// Получить права доступа к атрибутам для типа объекта
        /// </summary>
        /// <param name="typeName">Имя типа объекта</param>
        /// <returns>Права доступа к атрибутам для типа объекта</returns>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("types/{typeName}/access-rights")]
        [ProducesResponseType(typeof(IEnumerable<TypeAccessRightsDto>), 200)]
        public ActionResult<IEnumerable<TypeAccessRightsDto>> GetTypeAccessRights([FromRoute] string typeName)
        {
            // The access-rights route reads the contract's role-type-state rights for the named
            // type and returns every row as a list.
            return Ok(_metaDataSystem.GetRoleTypeStateRights(typeName).ReadToEnumerable<TypeAccessRightsDto>().ToList());
        }

        #region Версионирование метода установки типов связей

        /// <summary>
        /// Получить типы родительских объектов линка
        /// </summary>
        /// <param name="item">Объект с параметрами запроса</param>
        /// <returns>Типы родительских объектов линка</returns>
        [MapToApiVersion("3.0")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("get-type-type-attrs")]
        public IEnumerable<V3_GetTypeTypeAttrsOutputDto> V3_GetTypeTypeAttrs(GetTypeTypeAttrsInputDto item)
        {
            // This action returns the reader projection directly, without the ToList used
            // elsewhere. If ReadToEnumerable is deferred, the rows are read while the response is
            // serialized, not inside the action.
            return _metaDataSystem.GetTypeTypeAttrs(item.ParentId, item.ChildId, item.LinkName).ReadToEnumerable<V3_GetTypeTypeAttrsOutputDto>();
        }

        /// <summary>
        /// Получить типы связей для атрибута типа <see cref="AttrType"/> 
        /// </summary>
        /// <param name="item">Объект с параметрами запроса</param>
        /// <returns>Типы связей для атрибута типа <see cref="AttrType"/> </returns>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("get-attr-types")]
        public IEnumerable<V4_GetAttrTypesOutputDto> V4_GetAttrTypes(GetAttrTypesInputDto item)
        {
            // The reader projection is returned without ToList, as in V3_GetTypeTypeAttrs. IsDoc
            // is passed straight through to the contract.
            return _metaDataSystem.GetAttrTypes(item.AttrId, item.IsDoc).ReadToEnumerable<V4_GetAttrTypesOutputDto>();
        }

        /// <summary>
        /// Получить типы связей для данного типа
        /// </summary>
        /// <param name="id">Id типа</param>
        /// <returns>Типы связей для данного типа</returns>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-all-type-links")]
        [ProducesResponseType(typeof(IEnumerable<GetAllTypeLinksOutputDto_V4>), 200)]
        public IEnumerable<GetAllTypeLinksOutputDto_V4> GetAllTypeLinks_V4(int id)
        {
            // The projection is returned unmaterialized, and the id is bound from the query
            // string.
            return _metaDataSystem.GetAllTypeLinks(id).ReadToEnumerable<GetAllTypeLinksOutputDto_V4>();
        }

        /// <summary>
        /// Получить типы родительских объектов линка
        /// </summary>
        /// <param name="item">Объект с параметрами запроса</param>
        /// <returns>Типы родительских объектов линка</returns>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetTypeTypesOutputDto_V4>), 200)]
        [HttpPost("get-type-types")]
        public IEnumerable<GetTypeTypesOutputDto_V4> GetTypeTypes_V4(GetTypeTypesInputDto item)
        {
            // The projection is returned unmaterialized. TypeId, IsDoc and LinkName are passed to
            // the contract in the order it expects.
            return _metaDataSystem.GetTypeTypes(item.TypeId, item.IsDoc, item.LinkName).ReadToEnumerable<GetTypeTypesOutputDto_V4>();
        }

        /// <summary>
        /// Получить типы связей для данного типа
        /// </summary>
        /// <param name="id">Id типа</param>
        /// <returns>типы связей для данного типа</returns>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetAllTypeParentsOutputDto_V4>), 200)]
        [HttpGet("get-all-type-parents")]
        public IEnumerable<GetAllTypeParentsOutputDto_V4> GetAllTypeParents_V4(int id)
        {
            // The projection is returned unmaterialized, and the id is bound from the query
            // string.
            return _metaDataSystem.GetAllTypeParents(id).ReadToEnumerable<GetAllTypeParentsOutputDto_V4>();
        }

        /// <summary>
        /// Получить типы родительских объектов линка
        /// </summary>
        /// <param name="typeTypeId">Идентификатор связи типов</param>
        /// <returns>типы родительских объектов линка</returns>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetTypeTypeDocsOutputDto_V4>), 200)]
        [HttpGet("get-type-type-docs")]
        public ActionResult<IEnumerable<GetTypeTypeDocsOutputDto_V4>> GetTypeTypeDocs_V4(int typeTypeId)
        {
            // ToList reads all rows before the action returns, so the response body is a complete
            // list.
            return Ok(_metaDataSystem.GetTypeTypeDocs(typeTypeId).ReadToEnumerable<GetTypeTypeDocsOutputDto_V4>().ToList());
        }

        #endregion Версионирование метода установки типов связей

        /// <summary>
        /// Изменить порядок сортировки связей
        /// </summary>
        [MapToApiVersion("5.0")]
        [HttpPatch("link-types/{name}/order")]
        [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        public IActionResult UpdateLinkOrder([FromRoute] string name, UpdateLinkOrderInputDto dto)
        {
            try
            {
                // The link type name comes from the route and the new order from the body. No
                // range check is done here; the contract's exceptions decide between 400 and 404.
                _metaDataSystem.UpdateLinkOrder(name, dto.NewOrder);
            }
            catch (ArgumentOutOfRangeException e)
            {
                // ArgumentOutOfRangeException derives from ArgumentException, so this catch has to
                // stay before the general one. C# rejects the reverse order, and merging the two
                // would turn a bad order value into a 404. An out-of-range argument from the
                // contract becomes 400 with the exception message as the body.
                return BadRequest(e.Message);
            }
            catch (ArgumentException e)
            {
                // Any other ArgumentException from the contract, ArgumentNullException included,
                // is reported as 404 with its message. Exceptions of other types are not caught
                // and leave the action unhandled.
                return NotFound(e.Message);
            }
            // Ok is reached only when the contract returned without throwing.
            return Ok();
        }
    }
}
