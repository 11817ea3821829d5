#region Using Directives
using Microsoft.AspNetCore.Mvc;

using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;
using Asp.Versioning;
#endregion

namespace Welletec.Plm.AppServer.WebApi.Controllers.ConfMetaData
{
    /// <summary>
    /// The route resolves to api/ConfMetaData, taken from the class name minus the "Controller"
    /// suffix. Renaming the class changes every URL below.
    /// </summary>
    [Route("api/ConfMetaData")]
    [ApiController]
    [ApiVersion("1.0")]
    public class ConfMetaDataControllerV1 : ApiController
    {
        #region Constructor
        /// <summary>
        /// The service is injected once and never reassigned. Every endpoint in this controller
        /// forwards to it.
        /// </summary>
        protected readonly IConfMetaDataContract _metaDataSystem;

        public ConfMetaDataControllerV1(IConfMetaDataContract metaDataSystem) 
        {
            // The only assignment of the service field.
            _metaDataSystem = metaDataSystem;
        }
        #endregion

        #region Endpoints

        #region Allowed Type State Sign Roles

        /// <summary>
        /// Допустимая роль подписи для состояния типа
        /// </summary>
        [HttpPost("add-allowed-type-state-sign-role")]
        public void AddAllowedTypeStateSignRole(AddAllowedTypeStateSignRoleInputDto item)
        {
            _metaDataSystem.AddAllowedTypeStateSignRole(item.TypeName, item.StateName, item.SignRole);
        }

        /// <summary>
        /// Убрать допустимую роль подписи для состояния типа
        /// </summary>
        [HttpDelete("del-allowed-type-state-sign-role")]
        public void DelAllowedTypeStateSignRole(DelAllowedTypeStateSignRoleInputDto item)
        {
            // Under [ApiController], a complex parameter is bound from the request body even on
            // DELETE, so clients must send a body with this verb.
            _metaDataSystem.DelAllowedTypeStateSignRole(item.TypeName, item.StateName, item.SignRole);
        }

        /// <summary>
        /// Получить список допустимых ролей подписи для состояния типа
        /// </summary>
        /// <returns>Возвращает список GetAllowedTypeStateSignRolesListOutputDto</returns>
        [HttpPost("get-allowed-type-state-sign-roles-list")]
        public IEnumerable<GetAllowedTypeStateSignRolesListOutputDto> GetAllowedTypeStateSignRolesList(GetAllowedTypeStateSignRolesListInputDto item)
        {
            // Lookups here use numeric ids, while the add and delete endpoints above take type and
            // state names.
            return _metaDataSystem.GetAllowedTypeStateSignRolesList(item.TypeId, item.StateId).ReadToEnumerable<GetAllowedTypeStateSignRolesListOutputDto>();
        }

        #endregion

        #region Attribute

        /// <summary>
        /// Получить все атрибуты
        /// </summary>
        /// <returns>Возвращает список GetAttrsOutputDto</returns>
        [HttpGet("get-attrs")]
        public IEnumerable<GetAttrsOutputDto> GetAttrs()
        {
            return _metaDataSystem.GetAttrs().ReadToEnumerable<GetAttrsOutputDto>();
        }

        /// <summary>
        /// Создать атрибут
        /// </summary>
        /// <returns>Возвращает id созданного атрибута</returns>
        [HttpPost("new-attribute")]
        public int NewAttribute(NewAttributeInputDto item)
        {
            return (int)_metaDataSystem.NewAttribute(
                item.Name,
                (int)item.Type,
                item.DefValue,
                item.Source,
                item.Method,
                item.List,
                item.DefAccess,
                item.OnlyListItems,
                item.System);
        }

        /// <summary>
        /// Обновить атрибут
        /// </summary>
        [HttpPut("update-attribute")]
        public int UpdateAttribute(UpdateAttributeInputDto item)
        {
            return (int)_metaDataSystem.UpdateAttribute(
                item.Name,
                item.NewName,
                item.Type.HasValue ? (int?)item.Type.Value : null,
                item.DefValue,
                item.Source,
                item.Method,
                item.List,
                item.DefAccess,
                item.OnlyListItems,
                item.System);
        }

        /// <summary>
        /// Удалить атрибут
        /// </summary>
        [HttpDelete("del-attribute")]
        public int DelAttribute(string name)
        {
            // name is a simple type, so it is bound from the query string, not the body.
            return (int)_metaDataSystem.DelAttribute(name);
        }

        #endregion

        #region Type

        /// <summary>
        /// Получить все типы
        /// </summary>
        /// <returns>Возвращает список GetTypesOutputDto</returns>
        [HttpGet("get-types")]
        public IEnumerable<GetTypesOutputDto> GetTypes()
        {
            return _metaDataSystem.GetTypes().ReadToEnumerable<GetTypesOutputDto>();
        }

        /// <summary>
        /// Создать новый тип
        /// </summary>
        /// <returns>Возвращает id созданного типа</returns>
        [HttpPost("new-type")]
        public int NewType(NewTypeInputDto item)
        {
            // Parent and State are passed at creation, so a new type can be placed in the
            // hierarchy and given a state in one call.
            return (int)_metaDataSystem.NewType(
                item.Name,
                item.KeyAttr,
                item.Abstract,
                item.NoVersions,
                item.Document,
                item.CanBeProject,
                item.Icon,
                item.Parent,
                item.State,
                item.ViewerId);
        }

        /// <summary>
        /// Обновить тип
        /// </summary>
        [HttpPut("update-type")]
        public int UpdateType(UpdateTypeInputDto item)
        {
            // Unlike NewType, this call passes neither Document nor Parent, so those two cannot be
            // changed through this endpoint. UpdateIcon travels separately from Icon.
            return (int)_metaDataSystem.UpdateType(
                item.Name,
                item.NewName,
                item.KeyAttr,
                item.Abstract,
                item.NoVersions,
                item.CanBeProject,
                item.Icon,
                item.State,
                item.UpdateIcon,
                item.ViewerId);
        }

        /// <summary>
        /// Удалить тип
        /// </summary>
        [HttpDelete("del-type")]
        public int DelType(string name)
        {
            return (int)_metaDataSystem.DelType(name);
        }

        /// <summary>
        /// Получить иерархию типов
        /// </summary>
        /// <returns>Возвращает список GetTypesHierarchyOutputDto</returns>
        [HttpGet("get-types-hierarchy")]
        public IEnumerable<GetTypesHierarchyOutputDto> GetTypesHierarchy(bool isDoc)
        {
            // isDoc is a query parameter. When it is omitted, binding gives false.
            return _metaDataSystem.GetTypesHierarchy(isDoc).ReadToEnumerable<GetTypesHierarchyOutputDto>();
        }

        /// <summary>
        /// Получить атрибуты типа
        /// </summary>
        /// <returns>Возвращает список GetTypeAttrsOutputDto</returns>
        [HttpGet("get-type-attrs")]
        public IEnumerable<GetTypeAttrsOutputDto> GetTypeAttrs(int typeId)
        {
            return _metaDataSystem.GetTypeAttrs(typeId).ReadToEnumerable<GetTypeAttrsOutputDto>();
        }

        /// <summary>
        /// Добавить атрибут к типу
        /// </summary>
        /// <returns>Возвращает id созданной связи</returns>
        [HttpPost("add-type-attr")]
        public int AddTypeAttr(AddTypeAttrInputDto item)
        {
            return (int)_metaDataSystem.AddTypeAttr(
                item.Type,
                item.Attr,
                item.Obligatory,
                item.Rule);
        }

        /// <summary>
        /// Удалить атрибут у типа
        /// </summary>
        [HttpDelete("del-type-attr")]
        public int DelTypeAttr(DelTypeAttrInputDto item)
        {
            // The DTO is read from the body of this DELETE request. Clients that cannot send a
            // DELETE body cannot call this endpoint.
            return (int)_metaDataSystem.DelTypeAttr(
                item.Type,
                item.Attr);
        }

        /// <summary>
        /// Получить связи типа
        /// </summary>
        /// <returns>Возвращает список GetTypeTypesOutputDto</returns>
        [HttpPost("get-type-types")]
        public IEnumerable<GetTypeTypesOutputDto> GetTypeTypes(GetTypeTypesInputDto item)
        {
            // This read takes a body, which is why it is a POST rather than a GET.
            return _metaDataSystem.GetTypeTypes(item.TypeId, item.IsDoc, item.LinkName).ReadToEnumerable<GetTypeTypesOutputDto>();
        }

        /// <summary>
        /// Добавить типизируемую связь типа
        /// </summary>
        /// <returns>Возвращает id созданной связи</returns>
        [HttpPost("add-type-link")]
        public int AddTypeLink(AddTypeLinkInputDto item)
        {
            return (int)_metaDataSystem.AddTypeLink(
                item.Parent,
                item.Child,
                item.Link,
                item.Quantity,
                item.MultLink,
                item.TransRight);
        }

        /// <summary>
        /// Удалить типизируемую связь у типа
        /// </summary>
        [HttpDelete("del-type-link")]
        public int DelTypeLink(DelTypeLinkInputDto item)
        {
            return (int)_metaDataSystem.DelTypeLink(
                item.Parent,
                item.Child,
                item.Link);
        }

        /// <summary>
        /// Получить состояния жизненного цикла типа
        /// </summary>
        /// <returns>Возвращает список GetTypeStatesOutputDto</returns>
        [HttpGet("get-type-states")]
        public IEnumerable<GetTypeStatesOutputDto> GetTypeStates(int typeId)
        {
            return _metaDataSystem.GetTypeStates(typeId).ReadToEnumerable<GetTypeStatesOutputDto>();
        }

        #endregion

        #region Attribute Type

        /// <summary>
        /// Получить шаблоны атрибута типа
        /// </summary>
        /// <returns>Возвращает список GetAttrTypesOutputDto</returns>
        [HttpPost("get-attr-types")]
        public IEnumerable<GetAttrTypesOutputDto> GetAttrTypes(GetAttrTypesInputDto item)
        {
            return _metaDataSystem.GetAttrTypes(item.AttrId, item.IsDoc).ReadToEnumerable<GetAttrTypesOutputDto>();
        }

        /// <summary>
        /// Получить типы, имеющие данный атрибут, но не имеющие шаблона атрибута
        /// </summary>
        /// <returns>Возвращает список GetNotAttrTypeTypesOutputDto</returns>
        [HttpPost("get-not-attr-type-types")]
        public IEnumerable<GetNotAttrTypeTypesOutputDto> GetNotAttrTypeTypes(GetNotAttrTypeTypesInputDto item)
        {
            return _metaDataSystem.GetNotAttrTypeTypes(item.AttrId, item.LinkName, item.ParentIsDoc, item.ChildIsDoc).ReadToEnumerable<GetNotAttrTypeTypesOutputDto>();
        }

        /// <summary>
        /// Получить сопоставления атрибута типа
        /// </summary>
        /// <returns>Возвращает список GetTypeTypeAttrsOutputDto</returns>
        [HttpPost("get-type-type-attrs")]
        public IEnumerable<GetTypeTypeAttrsOutputDto> GetTypeTypeAttrs(GetTypeTypeAttrsInputDto item)
        {
            return _metaDataSystem.GetTypeTypeAttrs(item.ParentId, item.ChildId, item.LinkName).ReadToEnumerable<GetTypeTypeAttrsOutputDto>();
        }

        /// <summary>
        /// Получить типы шаблона атрибута типа
        /// </summary>
        /// <returns>Возвращает список GetAttrTypeTypesOutputDto</returns>
        [HttpPost("get-attr-type-types")]
        public IEnumerable<GetAttrTypeTypesOutputDto> GetAttrTypeTypes(GetAttrTypeTypesInputDto item)
        {
            return _metaDataSystem.GetAttrTypeTypes(item.AttrId, item.LinkName, item.ParentIsDoc, item.ChildIsDoc).ReadToEnumerable<GetAttrTypeTypesOutputDto>();
        }

        /// <summary>
        /// Получить документы, к которых используется сопоставление атрибута типа
        /// </summary>
        /// <returns>Возвращает список GetTypeAttrDocsOutputDto</returns>
        [HttpGet("get-type-attr-docs")]
        public IEnumerable<GetTypeAttrDocsOutputDto> GetTypeAttrDocs(int attrTypeId)
        {
            return _metaDataSystem.GetTypeAttrDocs(attrTypeId).ReadToEnumerable<GetTypeAttrDocsOutputDto>();
        }

        /// <summary>
        /// Получить типизируемые связи атрибута
        /// </summary>
        /// <returns>Возвращает список GetAttrLinksOutputDto</returns>
        [HttpGet("get-attr-links")]
        public IEnumerable<GetAttrLinksOutputDto> GetAttrLinks(int id)
        {
            return _metaDataSystem.GetAttrLinks(id).ReadToEnumerable<GetAttrLinksOutputDto>();
        }

        /// <summary>
        /// Получить все типизируемые связи типов
        /// -- service methods
        /// </summary>
        /// <returns>Возвращает список GetAllTypeLinksOutputDto</returns>
        [HttpGet("get-all-type-links")]
        public IEnumerable<GetAllTypeLinksOutputDto> GetAllTypeLinks(int id)
        {
            return _metaDataSystem.GetAllTypeLinks(id).ReadToEnumerable<GetAllTypeLinksOutputDto>();
        }

        /// <summary>
        /// Получить всех родителей типа
        /// -- service methods
        /// </summary>
        /// <returns>Возвращает список GetAllTypeParentsOutputDto</returns>
        [HttpGet("get-all-type-parents")]
        public IEnumerable<GetAllTypeParentsOutputDto> GetAllTypeParents(int id)
        {
            return _metaDataSystem.GetAllTypeParents(id).ReadToEnumerable<GetAllTypeParentsOutputDto>();
        }

        #endregion

        #region Signing Roles

        /// <summary>
        /// Получить все роли подписания
        /// </summary>
        /// <returns>Возвращает список GetSignRolesOutputDto</returns>
        [HttpGet("get-sign-roles")]
        public IEnumerable<GetSignRolesOutputDto> GetSignRoles()
        {
            return _metaDataSystem.GetSignRoles().ReadToEnumerable<GetSignRolesOutputDto>();
        }

        /// <summary>
        /// Добавить переход состояния для типа
        /// </summary>
        [HttpPost("add-state-state")]
        public int AddStateState(AddStateStateInputDto item)
        {
            // A transition is addressed by the type and a pair of previous and next states.
            return (int)_metaDataSystem.AddStateState(
                item.Type,
                item.PrevState,
                item.NextState,
                item.TransSignRole);
        }

        /// <summary>
        /// Добавить роль подписи
        /// </summary>
        [HttpPost("create-sign-role")]
        public int CreateSignRole(CreateSignRoleInputDto item)
        {
            // The service result is returned as is, without the int cast used by the neighbouring
            // endpoints.
            return _metaDataSystem.CreateSignRole(
                item.RoleName,
                item.Icon,
                item.IsSingle);
        }

        /// <summary>
        /// Удалить переход состояния для типа
        /// </summary>
        [HttpDelete("del-state-state")]
        public int DelStateState(DelStateStateInputDto item)
        {
            // The transition to delete is identified by the same type and state pair used to add
            // it. TransSignRole is not part of the key.
            return (int)_metaDataSystem.DelStateState(
                item.Type,
                item.PrevState,
                item.NextState);
        }

        /// <summary>
        /// Сменить иконку для роли подписи
        /// </summary>
        [HttpPut("change-sign-role-icon")]
        public int ChangeSignRoleIcon(ChangeSignRoleIconInputDto item)
        {
            return (int)_metaDataSystem.ChangeSignRoleIcon(
                item.RoleId,
                item.Icon);
        }

        /// <summary>
        /// Сменить признак "Единичная" для роли подписи
        /// </summary>
        [HttpPut("change-sign-role-is-single")]
        public void ChangeSignRoleIsSingle(ChangeSignRoleIsSingleInputDto item)
        {
            _metaDataSystem.ChangeSignRoleIsSingle(
                item.RoleId,
                item.IsSingle);
        }

        /// <summary>
        /// Удалить роль подписи
        /// </summary>
        [HttpDelete("delete-sign-role")]
        public int DeleteSignRole(int roleId)
        {
            return (int)_metaDataSystem.DeleteSignRole(roleId);
        }

        /// <summary>
        /// Получить обязательные роли подписи для перехода состояния типа
        /// </summary>
        /// <returns>Возвращает список GetObligateTypeSignRolesOutputDto</returns>
        [HttpGet("get-obligate-type-sign-roles")]
        public IEnumerable<GetObligateTypeSignRolesOutputDto> GetObligateTypeSignRoles(int typeId)
        {
            return _metaDataSystem.GetObligateTypeSignRoles(typeId).ReadToEnumerable<GetObligateTypeSignRolesOutputDto>();
        }

        /// <summary>
        /// Добавить обязательную роль подписи для перехода состояния типа
        /// </summary>
        [HttpPost("add-obligate-state-trans-sign-role")]
        public void AddObligateStateTransSignRole(AddObligateStateTransSignRoleInputDto item)
        {
            // Obligatory roles are attached by transition id, while AddStateState addresses
            // transitions by type and state names.
            _metaDataSystem.AddObligateStateTransSignRole(item.TransId, item.SignRole);
        }

        /// <summary>
        /// Удалить обязательную роль подписи для перехода состояния типа
        /// </summary>
        [HttpDelete("del-obligate-type-state-sign-role")]
        public void DelObligateTypeStateSignRole(DelObligateTypeStateSignRoleInputDto item)
        {
            _metaDataSystem.DelObligateTypeStateSignRole(item.TransId, item.SignRole);
        }

        /// <summary>
        /// Получить обязательные роли подписи для перехода жизненного цикла по ID таблицы стейт2стейт
        /// </summary>
        /// <returns>Возвращает список GetObligateStateTransSignRolesOutputDto</returns>
        [HttpGet("get-obligate-state-trans-sign-roles")]
        public IEnumerable<GetObligateStateTransSignRolesOutputDto> GetObligateStateTransSignRoles(int transStateId)
        {
            // transStateId is the id of a transition row, the same kind of id as TransId in the
            // obligatory role endpoints.
            return _metaDataSystem.GetObligateStateTransSignRoles(transStateId).ReadToEnumerable<GetObligateStateTransSignRolesOutputDto>();
        }

        /// <summary>
        /// Добавить роль подписи для группы
        /// </summary>
        /// <returns>Возвращает ID добавленной записи</returns>
        [HttpPost("add-sign-role-for-group")]
        public int AddSignRoleForGroup(AddSignRoleForGroupInputDto item)
        {
            return (int)_metaDataSystem.AddSignRoleForGroup(item.GroupId, item.RoleId);
        }

        /// <summary>
        /// Удалить роль подписи из группы
        /// </summary>
        [HttpDelete("remove-sign-role-from-group")]
        public int RemoveSignRoleFromGroup(RemoveSignRoleFromGroupInputDto item)
        {
            return (int)_metaDataSystem.RemoveSignRoleFromGroup(item.GroupId, item.RoleId);
        }

        /// <summary>
        /// Получить роли подписи для группы
        /// </summary>
        /// <returns>Возвращает список GetSignRolesForGroupOutputDto</returns>
        [HttpGet("get-sign-roles-for-group")]
        public IEnumerable<GetSignRolesForGroupOutputDto> GetSignRolesForGroup(int groupId)
        {
            return _metaDataSystem.GetSignRolesForGroup(groupId).ReadToEnumerable<GetSignRolesForGroupOutputDto>();
        }

        /// <summary>
        /// Переименовать роль подписи
        /// </summary>
        [HttpPut("rename-sign-role")]
        public int RenameSignRole(RenameSignRoleInputDto item)
        {
            return (int)_metaDataSystem.RenameSignRole(item.RoleId, item.NewRoleName);
        }

        /// <summary>
        /// Получить роли подписи переходов жизненного цикла
        /// </summary>
        /// <returns>Возвращает список GetStateTransitionRolesOutputDto</returns>
        [HttpGet("get-state-transition-roles")]
        public IEnumerable<GetStateTransitionRolesOutputDto> GetStateTransitionRoles(int transitionId)
        {
            return _metaDataSystem.GetStateTransitionRoles(transitionId).ReadToEnumerable<GetStateTransitionRolesOutputDto>();
        }

        /// <summary>
        /// Получить группы роли подписи
        /// </summary>
        /// <returns>Возвращает список GetSignRoleGroupsOutputDto</returns>
        [HttpGet("get-sign-role-groups")]
        public IEnumerable<GetSignRoleGroupsOutputDto> GetSignRoleGroups(int roleId)
        {
            return _metaDataSystem.GetSignRoleGroups(roleId).ReadToEnumerable<GetSignRoleGroupsOutputDto>();
        }

        #endregion

        #region Type Tools

        /// <summary>
        /// Получить все инструменты
        /// </summary>
        /// <returns>Возвращает список GetToolsOutputDto</returns>
        [HttpGet("get-tools")]
        public IEnumerable<GetToolsOutputDto> GetTools()
        {
            return _metaDataSystem.GetTools().ReadToEnumerable<GetToolsOutputDto>();
        }

        /// <summary>
        /// Получить инструменты типа
        /// </summary>
        /// <returns>Возвращает список GetTypeToolsOutputDto</returns>
        [HttpGet("get-type-tools")]
        public IEnumerable<GetTypeToolsOutputDto> GetTypeTools(int typeId)
        {
            return _metaDataSystem.GetTypeTools(typeId).ReadToEnumerable<GetTypeToolsOutputDto>();
        }

        #endregion

        #region State

        /// <summary>
        /// Получить всe состояния для всех типов
        /// </summary>
        /// <returns>Возвращает список GetStatesOutputDto</returns>
        [HttpGet("get-states")]
        public IEnumerable<GetStatesOutputDto> GetStates()
        {
            return _metaDataSystem.GetStates().ReadToEnumerable<GetStatesOutputDto>();
        }

        /// <summary>
        /// Получить типы, имеющие данное состояние
        /// </summary>
        /// <returns>Возвращает список GetStateTypesOutputDto</returns>
        [HttpPost("get-state-types")]
        public IEnumerable<GetStateTypesOutputDto> GetStateTypes(GetStateTypesInputDto item)
        {
            return _metaDataSystem.GetStateTypes(item.StateId, item.IsDoc).ReadToEnumerable<GetStateTypesOutputDto>();
        }

        /// <summary>
        /// Создать состояние
        /// </summary>
        /// <returns>Возвращает id созданного состояния</returns>
        [HttpPost("new-state")]
        public int NewState(NewStateInputDto item)
        {
            return (int)_metaDataSystem.NewState(
                item.Name,
                item.Icon,
                item.SaveHistory);
        }

        /// <summary>
        /// Обновить состояние
        /// </summary>
        [HttpPut("update-state")]
        public int UpdateState(UpdateStateInputDto item)
        {
            return (int)_metaDataSystem.UpdateState(
                item.Name,
                item.NewName,
                item.Icon,
                item.SaveHistory,
                item.UpdateIcon);
        }

        /// <summary>
        /// Удалить состояниe
        /// </summary>
        [HttpDelete("del-state")]
        public int DelState(string name)
        {
            return (int)_metaDataSystem.DelState(name);
        }

        #endregion

        #region Type Type

        /// <summary>
        /// Создать типизируемую связь
        /// </summary>
        /// <returns>Возвращает id созданной связи</returns>
        [HttpPost("new-link")]
        public int NewLink(Config_NewLinkInputDto item)
        {
            return (int)_metaDataSystem.NewLink(
                item.Name,
                item.Type,
                item.InverseName,
                item.Icon,
                item.Order);
        }

        /// <summary>
        /// Обновить типизируемую связь
        /// </summary>
        [HttpPut("update-link")]
        public int UpdateLink(Config_UpdateLinkInputDto item)
        {
            // Order comes before Icon in this call, unlike NewLink where Icon comes first. The
            // argument order must follow the service signature.
            return (int)_metaDataSystem.UpdateLink(
                item.Name,
                item.NewName,
                item.InverseName,
                item.Order,
                item.Icon,
                item.UpdateIcon);
        }

        /// <summary>
        /// Удалить типизируемую связь
        /// </summary>
        [HttpDelete("delete-link")]
        public int DeleteLink(string name)
        {
            return (int)_metaDataSystem.DeleteLink(name);
        }

        /// <summary>
        /// Получить все типизируемые связи
        /// </summary>
        /// <returns>Возвращает список Config_GetLinksOutputDto</returns>
        [HttpGet("get-links")]
        public IEnumerable<Config_GetLinksOutputDto> GetLinks()
        {
            return _metaDataSystem.GetLinks().ReadToEnumerable<Config_GetLinksOutputDto>();
        }

        /// <summary>
        /// Получить типы файлов типизированной связи
        /// </summary>
        /// <returns>Возвращает список GetTypeTypeDocsOutputDto</returns>
        [HttpGet("get-type-type-docs")]
        public IEnumerable<GetTypeTypeDocsOutputDto> GetTypeTypeDocs(int typeTypeId)
        {
            return _metaDataSystem.GetTypeTypeDocs(typeTypeId).ReadToEnumerable<GetTypeTypeDocsOutputDto>();
        }

        #endregion

        #region Attribute Link

        /// <summary>
        /// Добавить атрибут на типизированную связь
        /// </summary>
        /// <returns>Возвращает id созданного типа</returns>
        [HttpPost("add-link-attr")]
        public int AddLinkAttr(AddLinkAttrInputDto item)
        {
            return (int)_metaDataSystem.AddLinkAttr(
                item.Parent,
                item.Child,
                item.Link,
                item.Attr);
        }

        /// <summary>
        /// Удалить атрибут у типизированной связи
        /// </summary>
        [HttpDelete("del-link-attr")]
        public int DelLinkAttr(DelLinkAttrInputDto item)
        {
            return (int)_metaDataSystem.DelLinkAttr(
                item.Parent,
                item.Child,
                item.Link,
                item.Attr);
        }
        #endregion

        #region Document Code

        /// <summary>
        /// Добавить типовое обозначение
        /// </summary>
        [HttpPost("add-doc-code")]
        public void AddDocCode(AddDocCodeInputDto item)
        {
            _metaDataSystem.AddDocCode(
                item.Code,
                item.Name,
                item.TypeName);
        }

        /// <summary>
        /// Обновить типовое обозначение
        /// </summary>
        [HttpPut("upd-doc-code")]
        public void UpdDocCode(UpdDocCodeInputDto item)
        {
            // The old code and name together select the entry within the type, and the new pair
            // replaces it.
            _metaDataSystem.UpdDocCode(
                item.OldCode,
                item.OldName,
                item.NewCode,
                item.NewName,
                item.TypeName);
        }

        /// <summary>
        /// Удалить типовое обозначение
        /// </summary>
        [HttpDelete("del-doc-code")]
        public void DelDocCode(DelDocCodeInputDto item)
        {
            // The entry is selected by code, name and type together.
            _metaDataSystem.DelDocCode(
                item.Code,
                item.Name,
                item.TypeName);
        }

        /// <summary>
        /// Получить типовые обозначения типа
        /// </summary>
        /// <returns>Возвращает список Config_GetDocCodesOutputDto</returns>
        [HttpGet("get-doc-codes")]
        public IEnumerable<Config_GetDocCodesOutputDto> GetDocCodes(int typeId)
        {
            return _metaDataSystem.GetDocCodes(typeId).ReadToEnumerable<Config_GetDocCodesOutputDto>();
        }
        #endregion

        #region Type State

        /// <summary>
        /// Добавить состояние для типа
        /// </summary>
        /// <returns>Возвращает id созданного состояния типа</returns>
        [HttpPost("add-type-state")]
        public int AddTypeState(AddTypeStateInputDto item)
        {
            return (int)_metaDataSystem.AddTypeState(
                item.Type,
                item.State,
                item.Versioning,
                item.AllowedSignRoles);
        }

        /// <summary>
        /// Удалить состояние для типа
        /// </summary>
        [HttpDelete("del-type-state")]
        public int DelTypeState(DelTypeStateInputDto item)
        {
            return (int)_metaDataSystem.DelTypeState(
                item.Type,
                item.State);
        }
        #endregion

        #region Type Hierarchy

        /// <summary>
        /// Добавить тип в иерархию типов
        /// </summary>
        /// <returns>Возвращает id созданной связи</returns>
        [HttpPost("add-type-hierarchy")]
        public int AddTypeHierarchy(AddTypeHierarchyInputDto item)
        {
            return (int)_metaDataSystem.AddTypeHierarchy(
                item.Parent,
                item.Child);
        }

        /// <summary>
        /// Удалить тип из иерархии типов
        /// </summary>
        [HttpDelete("del-type-hierarchy")]
        public int DelTypeHierarchy(DelTypeHierarchyInputDto item)
        {
            return (int)_metaDataSystem.DelTypeHierarchy(
                item.Parent,
                item.Child);
        }
        #endregion

        #region Type User Rules

        /// <summary>
        /// Разрешить тип-состояние для группы
        /// </summary>
        [HttpPost("set-role-type-state-access")]
        public void SetRoleTypeStateAccess(SetRoleTypeStateAccessInputDto item)
        {
            // DefLevel and MaxLevel are passed separately, and CanCreate is set in the same call.
            _metaDataSystem.SetRoleTypeStateAccess(
                item.TypeName,
                item.StateName,
                item.GroupName,
                (sbyte)item.DefLevel,
                (sbyte)item.MaxLevel,
                item.CanCreate);
        }

        /// <summary>
        /// Запретить тип-состояние для группы
        /// </summary>
        [HttpDelete("delete-role-type-state-access")]
        public void DeleteRoleTypeStateAccess(DeleteRoleTypeStateAccessInputDto item)
        {
            _metaDataSystem.DeleteRoleTypeStateAccess(
                item.TypeName,
                item.StateName,
                item.GroupName);
        }

        /// <summary>
        /// Получить все доступное для роли по типу
        /// </summary>
        /// <returns>Возвращает список GetRoleTypeAccessOutputDto</returns>
        [HttpPost("get-role-type-access")]
        public IEnumerable<GetRoleTypeAccessOutputDto> GetRoleTypeAccess(GetRoleTypeAccessInputDto item)
        {
            return _metaDataSystem.GetRoleTypeAccess(
                item.GroupName,
                item.TypeName
                ).ReadToEnumerable<GetRoleTypeAccessOutputDto>();
        }

        /// <summary>
        /// Получить все доступное для пользователя по типу
        /// </summary>
        /// <returns>Возвращает список GetUserTypeAccessOutputDto</returns>
        [HttpPost("get-user-type-access")]
        public IEnumerable<GetUserTypeAccessOutputDto> GetUserTypeAccess(GetUserTypeAccessInputDto item)
        {
            return _metaDataSystem.GetUserTypeAccess(
                item.UserName,
                item.TypeName
                ).ReadToEnumerable<GetUserTypeAccessOutputDto>();
        }

        /// <summary>
        /// Разрешить права на переход состояния для роли
        /// </summary>
        [HttpPost("set-rights-on-state-transition")]
        public int SetRightsOnStateTransition(SetRightsOnStateTransitionInputDto item)
        {
            // Allow is sent as given, so this one endpoint serves both to grant and to revoke the
            // right.
            return (int)_metaDataSystem.SetRightsOnStateTransition(
                item.RoleName,
                item.TransitionId,
                item.Allow);
        }

        /// <summary>
        /// Получить права на переход состояния для роли
        /// </summary>
        [HttpGet("get-rights-on-state-transition")]
        public IEnumerable<GetRightsOnStateTransitionOutputDto> GetRightsOnStateTransition(string roleName)
        {
            return _metaDataSystem.GetRightsOnStateTransition(
                roleName).ReadToEnumerable<GetRightsOnStateTransitionOutputDto>();
        }
        #endregion

        #region State Transition

        /// <summary>
        /// Обновить переход состояния жизненного цикла типа
        /// </summary>
        [HttpPut("upd-state-transition")]
        public void UpdStateTransition(UpdStateTransitionInputDto item)
        {
            // The transition is found by type name and the pair of states, and only TransSignRole
            // is updated.
            _metaDataSystem.UpdStateTransition(
                item.TypeName,
                item.PrevState,
                item.NextState,
                item.TransSignRole);
        }

        /// <summary>
        /// Получить переходы из состояния для типа
        /// </summary>
        /// <returns>Возвращает список GetStateNextStatesOutputDto</returns>
        [HttpPost("get-state-next-states")]
        public IEnumerable<GetStateNextStatesOutputDto> GetStateNextStates(GetStateNextStatesInputDto item)
        {
            return _metaDataSystem.GetStateNextStates(
                item.TypeId,
                item.StateId).ReadToEnumerable<GetStateNextStatesOutputDto>();
        }

        /// <summary>
        /// Получить переходы в состояние для типа
        /// </summary>
        /// <returns>Возвращает список GetStatePrevStatesOutputDto</returns>
        [HttpPost("get-state-prev-states")]
        public IEnumerable<GetStatePrevStatesOutputDto> GetStatePrevStates(GetStatePrevStatesInputDto item)
        {
            return _metaDataSystem.GetStatePrevStates(
                item.TypeId,
                item.StateId).ReadToEnumerable<GetStatePrevStatesOutputDto>();
        }

        /// <summary>
        /// Получить переходы жизненного цикла
        /// </summary>
        /// <returns>Возвращает список Config_GetStateTransitionsOutputDto</returns>
        [HttpGet("get-state-transitions")]
        public IEnumerable<Config_GetStateTransitionsOutputDto> GetStateTransitions()
        {
            return _metaDataSystem.GetStateTransitions().ReadToEnumerable<Config_GetStateTransitionsOutputDto>();
        }
        #endregion

        #region Type State ACL

        /// <summary>
        /// Получить права всех ролей на состояние типа
        /// </summary>
        /// <returns>Возвращает список GetTypeStateACLOutputDto</returns>
        [HttpPost("get-type-state-acl")]
        public IEnumerable<GetTypeStateACLOutputDto> GetTypeStateACL(GetTypeStateACLInputDto item)
        {
            return _metaDataSystem.GetTypeStateACL(
                item.TypeName,
                item.StateName).ReadToEnumerable<GetTypeStateACLOutputDto>();
        }
        #endregion

        #region New metadata attrs and actions

        /// <summary>
        /// Расширенное создание атрибута с описанием и псевдонимом
        /// </summary>
        [HttpPost("new-attribute-ex")]
        public int NewAttributeEx(NewAttributeExInputDto item)
        {
            return _metaDataSystem.NewAttributeEx(
                item.Name,
                (int)item.Type,
                item.DefValue,
                item.Source,
                item.Method,
                item.List,
                item.OnlyListItems,
                item.System,
                item.Alias,
                item.Description);
        }

        /// <summary>
        /// Расширенное обновление атрибута с описанием и псевдонимом
        /// </summary>
        [HttpPut("update-attribute-ex")]
        public void UpdateAttributeEx(UpdateAttributeExInputDto item)
        {
            _metaDataSystem.UpdateAttributeEx(
                item.Name,
                item.NewName,
                item.Type.HasValue ? (int?)item.Type.Value : null,
                item.DefValue,
                item.Source,
                item.Method,
                item.List,
                item.OnlyListItems,
                item.System,
                item.Alias,
                item.Description);
        }

        /// <summary>
        /// Расширенное создание типа с описанием и псевдонимом
        /// </summary>
        [HttpPost("new-type-ex")]
        public int NewTypeEx(NewTypeExInputDto item)
        {
            return _metaDataSystem.NewTypeEx(
                item.Name,
                item.KeyAttr,
                item.Abstract,
                item.NoVersions,
                item.Document,
                item.CanBeProject,
                item.Icon,
                item.Parent,
                item.State,
                item.Alias,
                item.Description);
        }

        /// <summary>
        /// Расширенное обновление типа с описанием и псевдонимом
        /// </summary>
        [HttpPut("update-type-ex")]
        public void UpdateTypeEx(UpdateTypeExInputDto item)
        {
            // As in UpdateType, Document and Parent are not passed, so the extended update cannot
            // change them either.
            _metaDataSystem.UpdateTypeEx(
                item.Name,
                item.NewName,
                item.KeyAttr,
                item.Abstract,
                item.NoVersions,
                item.CanBeProject,
                item.Icon,
                item.State,
                item.UpdateIcon,
                item.Alias,
                item.Description);
        }

        /// <summary>
        /// Расширенное создание состояния с описанием и псевдонимом
        /// </summary>
        [HttpPost("new-state-ex")]
        public int NewStateEx(NewStateExInputDto item)
        {
            return _metaDataSystem.NewStateEx(
                item.Name,
                item.Icon,
                item.Alias,
                item.Description);
        }

        /// <summary>
        /// Расширенное обновление состояния с описанием и псевдонимом
        /// </summary>
        [HttpPut("update-state-ex")]
        public void UpdateStateEx(UpdateStateExInputDto item)
        {
            _metaDataSystem.UpdateStateEx(
                item.Name,
                item.NewName,
                item.Icon,
                item.UpdateIcon,
                item.Alias,
                item.Description);
        }

        /// <summary>
        /// Расширенное создание типизированной связи с описанием и псевдонимом
        /// </summary>
        [HttpPost("new-link-ex")]
        public int NewLinkEx(NewLinkExInputDto item)
        {
            return _metaDataSystem.NewLinkEx(
                item.Name,
                (int)item.Type,
                item.InverseName,
                item.Icon,
                item.Order,
                item.Alias,
                item.Description);
        }

        /// <summary>
        /// Расширенное обновление типизированной связи с описанием и псевдонимом
        /// </summary>
        [HttpPut("update-link-ex")]
        public void UpdateLinkEx(UpdateLinkExInputDto item)
        {
            // UpdateIcon is passed separately from Icon, as in UpdateLink.
            _metaDataSystem.UpdateLinkEx(
                item.Name,
                item.NewName,
                item.InverseName,
                item.Order,
                item.Icon,
                item.UpdateIcon,
                item.Alias,
                item.Description);
        }

        /// <summary>
        /// Получить все маркеры
        /// </summary>
        /// <returns>Возвращает список GetMarkersOutputDto</returns>
        [HttpGet("get-markers")]
        public IEnumerable<GetMarkersOutputDto> GetMarkers()
        {
            return _metaDataSystem.GetMarkers().ReadToEnumerable<GetMarkersOutputDto>();
        }

        /// <summary>
        /// Расширенное создание маркера с описанием и псевдонимом
        /// </summary>
        [HttpPost("new-marker")]
        public int NewMarker(NewMarkerInputDto item)
        {
            return _metaDataSystem.NewMarker(
                item.Name,
                item.Type,
                item.DefaultValue,
                item.List,
                item.OnlyListItems,
                item.Alias,
                item.Description);
        }

        /// <summary>
        /// Удаление маркера
        /// </summary>
        [HttpDelete("del-marker")]
        public void DelMarker(DelMarkerInputDto item)
        {
            // A marker is deleted by name only.
            _metaDataSystem.DelMarker(item.Name);
        }

        /// <summary>
        /// Обновление маркера
        /// </summary>
        [HttpPut("update-marker")]
        public void UpdateMarker(UpdateMarkerInputDto item)
        {
            _metaDataSystem.UpdateMarker(
                item.Name,
                item.NewName,
                item.DefaultValue,
                item.List,
                item.OnlyListItems,
                item.Alias,
                item.Description);
        }

        /// <summary>
        /// Добавление маркера к элементу
        /// </summary>
        [HttpPost("add-marker-for-element")]
        public int AddMarkerForElement(AddMarkerForElementInputDto item)
        {
            // The marker is attached by name, while deletion and update of the attachment use the
            // MarkerElementId together with ElementType.
            return _metaDataSystem.AddMarkerForElement(
                item.MarkerName,
                item.ElementId,
                item.ElementType,
                item.MarkerValue,
                item.MarkerContent);
        }

        /// <summary>
        /// Удаление маркера у элемента
        /// </summary>
        [HttpDelete("del-marker-for-element")]
        public void DelMarkerForElement(DelMarkerForElementInputDto item)
        {
            // MarkerElementId here identifies the attachment record, not the element itself.
            _metaDataSystem.DelMarkerForElement(
                item.MarkerElementId,
                item.ElementType);
        }

        /// <summary>
        /// Обновление маркера у элемента
        /// </summary>
        [HttpPut("upd-marker-for-element")]
        public void UpdMarkerForElement(UpdMarkerForElementInputDto item)
        {
            // The attachment is addressed the same way as in DelMarkerForElement.
            _metaDataSystem.UpdMarkerForElement(
                item.MarkerElementId,
                item.ElementType,
                item.MarkerValue,
                item.MarkerContent);
        }

        /// <summary>
        /// Получить мета-элементы, к которым привязан данный маркер
        /// </summary>
        [HttpGet("get-marker-elements")]
        public ActionResult<IEnumerable<GetMarkerElementsOutputDto>> GetMarkerElements(string markerName, [FromQuery]int[] elementTypes)
        {
            // The codes 1 to 7 each select one property of the result below and one single-type
            // endpoint further down: 1 attributes, 2 types, 3 link types, 4 type-link attributes,
            // 5 type states, 6 type links, 7 type attributes. If a code is added here, a matching
            // property and service call must be added as well, or the code passes validation and
            // returns nothing.
            int[] permissibleElementTypes = new int[] { 1, 2, 3, 4, 5, 6, 7 };
            // A missing or empty elementTypes list means every element type is requested. The list
            // is bound from repeated query keys, for example ?elementTypes=1&elementTypes=5.
            if (elementTypes == null || elementTypes.Length == 0)
                elementTypes = permissibleElementTypes;
            else
            {
                // Except returns distinct values, so a code that is repeated is reported once, in
                // the order it first appears. For example, [2, 9, 9, 0] gives "9, 0". Any
                // unsupported code rejects the whole request with 422 before the service is
                // called. Duplicate supported codes are accepted and have no further effect.
                var typesError = elementTypes.Except(permissibleElementTypes).ToList();
                if (typesError.Count > 0)
                    return UnprocessableEntity($"Типы элементов метаданных с ElementType = {string.Join(", ", typesError)} не поддерживаются!");
            }

            // A property for an element type that was not requested stays null rather than an
            // empty list, so a client can tell "not asked" from "no matches". Each requested code
            // makes its own service call.
            GetMarkerElementsOutputDto result = new()
            {
                Attributes = elementTypes.Contains(1) ? GetMarkerAttributes(markerName) : null,
                Types = elementTypes.Contains(2) ? GetMarkerTypes(markerName) : null,
                LinkTypes = elementTypes.Contains(3) ? GetMarkerLinkTypes(markerName) : null,
                TypeLinkAttributes = elementTypes.Contains(4) ? GetMarkerTypeLinkAttributes(markerName) : null,
                TypeStates = elementTypes.Contains(5) ? GetMarkerTypeStates(markerName) : null,
                TypeLinks = elementTypes.Contains(6) ? GetMarkerTypeLinks(markerName) : null,
                TypeAttributes = elementTypes.Contains(7) ? GetMarkerTypeAttributes(markerName) : null
            };
            // The result is one object with a property per element type, not a flat list, which is
            // why this action returns ActionResult and can also produce the 422 response.
            return Ok(result);
        }

        /// <summary>
        /// Получить атрибуты, имеющие данный маркер
        /// </summary>
        [HttpGet("get-marker-attributes")]
        public IEnumerable<GetMarkerAttributesOutputDto> GetMarkerAttributes(string markerName)
        {
            // Code 1 must stay equal to the code GetMarkerElements uses for Attributes.
            return _metaDataSystem.GetMarkerElements(
                markerName,
                1).ReadToEnumerable<GetMarkerAttributesOutputDto>();
        }

        /// <summary>
        /// Получить типы, имеющие данный маркер
        /// </summary>
        [HttpGet("get-marker-types")]
        public IEnumerable<GetMarkerTypesOutputDto> GetMarkerTypes(string markerName)
        {
            // Code 2 matches the Types property in GetMarkerElements.
            return _metaDataSystem.GetMarkerElements(
                markerName,
                2).ReadToEnumerable<GetMarkerTypesOutputDto>();
        }

        /// <summary>
        /// Получить типизированные связи, имеющие данный маркер
        /// </summary>
        [HttpGet("get-marker-link-types")]
        public IEnumerable<GetMarkerLinkTypesOutputDto> GetMarkerLinkTypes(string markerName)
        {
            // Code 3 matches the LinkTypes property in GetMarkerElements.
            return _metaDataSystem.GetMarkerElements(
                markerName,
                3).ReadToEnumerable<GetMarkerLinkTypesOutputDto>();
        }

        /// <summary>
        /// Получить сопоставленные атрибуты, имеющие данный маркер
        /// </summary>
        [HttpGet("get-marker-type-link-attributes")]
        public IEnumerable<GetMarkerTypeLinkAttributesOutputDto> GetMarkerTypeLinkAttributes(string markerName)
        {
            // Code 4 matches the TypeLinkAttributes property in GetMarkerElements.
            return _metaDataSystem.GetMarkerElements(
                markerName,
                4).ReadToEnumerable<GetMarkerTypeLinkAttributesOutputDto>();
        }

        /// <summary>
        /// Получить состояния жизненного цикла, имеющие данный маркер
        /// </summary>
        [HttpGet("get-marker-type-states")]
        public IEnumerable<GetMarkerTypeStatesOutputDto> GetMarkerTypeStates(string markerName)
        {
            // Code 5 matches the TypeStates property in GetMarkerElements.
            return _metaDataSystem.GetMarkerElements(
                markerName,
                5).ReadToEnumerable<GetMarkerTypeStatesOutputDto>();
        }

        /// <summary>
        /// Получить связи типов, имеющие данный маркер
        /// </summary>
        [HttpGet("get-marker-type-links")]
        public IEnumerable<GetMarkerTypeLinksOutputDto> GetMarkerTypeLinks(string markerName)
        {
            // Code 6 matches the TypeLinks property in GetMarkerElements.
            return _metaDataSystem.GetMarkerElements(
                markerName,
                6).ReadToEnumerable<GetMarkerTypeLinksOutputDto>();
        }

        /// <summary>
        /// Получить атрибуты типов, имеющие данный маркер
        /// </summary>
        [HttpGet("get-marker-type-attributes")]
        public IEnumerable<GetMarkerTypeAttributesOutputDto> GetMarkerTypeAttributes(string markerName)
        {
            // Code 7 matches the TypeAttributes property in GetMarkerElements.
            return _metaDataSystem.GetMarkerElements(
                markerName,
                7).ReadToEnumerable<GetMarkerTypeAttributesOutputDto>();
        }

        /// <summary>
        /// Получить маркеры элемента метаданных
        /// </summary>
        [HttpGet("get-element-markers")]
        public IEnumerable<GetElementMarkersOutputDto> GetElementMarkers(int elementId, int elementType)
        {
            // elementType is passed through as given. The 1 to 7 check exists only in
            // GetMarkerElements.
            return _metaDataSystem.GetElementMarkers(
                elementId,
                elementType).ReadToEnumerable<GetElementMarkersOutputDto>();
        }

        /// <summary>
        /// Получить содержимое структурного маркера элемента метаданных
        /// </summary>
        [HttpGet("get-marker-content")]
        public IEnumerable<GetMarkerContentOutputDto> GetMarkerContent(int relationMarkerElementId, int elementType)
        {
            // relationMarkerElementId and elementType come from the query string and are passed
            // through unchanged.
            return _metaDataSystem.GetMarkerContent(
                relationMarkerElementId,
                elementType).ReadToEnumerable<GetMarkerContentOutputDto>();
        }

        #endregion

        #region Type Type Copy

        /// <summary>
        /// Установить операцию сопровождения для атрибута типа
        /// </summary>
        [HttpPost("set-type-attribute-copy-options")]
        public void SetTypeAttributeCopyOptions(SetTypeAttributeCopyOptionsInputDto item)
        {
            // The version and copy flags are set together, so a caller must send both values every
            // time.
            _metaDataSystem.SetTypeAttributeCopyOptions(item.TypeName, item.AttributeName, item.CopyOnCreateVersion, item.CopyOnCreateCopy);
        }

        /// <summary>
        /// Добавить типизируемую связь типа с опциями копирования
        /// </summary>
        /// <returns>Возвращает id созданной связи</returns>
        [HttpPost("add-type-link-ex")]
        public int AddTypeLinkEx(AddTypeLinkExInputDto item)
        {
            // Unlike AddTypeLink, this takes names rather than ids and also sets the actions
            // applied on version and copy creation.
            return _metaDataSystem.AddTypeLinkEx(
                item.ParentTypeName,
                item.ChildTypeName,
                item.LinkTypeName,
                item.IsQuantity,
                (int)item.MultiplicityRule,
                item.IsTransferRights,
                (int)item.ActionOnCreateVersion,
                (int)item.ActionOnCreateCopy);
        }

        /// <summary>
        /// Установить операции сопровождения для атрибута типизируемой связи
        /// </summary>
        [HttpPost("set-type-link-attribute-copy-options")]
        public void SetTypeLinkAttributeCopyOptions(SetTypeLinkAttributeCopyOptionsInputDto item)
        {
            // The link is identified by parent, child and link type names, and the attribute by
            // its name. Both copy flags are written together.
            _metaDataSystem.SetTypeLinkAttributeCopyOptions(item.ParentTypeName, item.ChildTypeName, item.LinkTypeName, item.AttributeName, item.CopyOnCreateVersion, item.CopyOnCreateCopy);
        }

        #endregion

        #endregion
    }
}
