using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Linq;

namespace Welletec.Plm.AppServer.WebApi.Controllers.OrgStructure {
    
    /// <summary>
    /// Serves API versions 2.0 to 5.0 under api/v{version}/OrgStructure. nameof(OrgStructure)
    /// yields the literal segment "OrgStructure", so renaming that symbol changes every URL of this
    /// controller.
    /// </summary>
    [ApiVersion("2.0")]
    [ApiVersion("3.0")]
    [ApiVersion("4.0")]
    [ApiVersion("5.0")]
    [Route("api/v{version:apiVersion}/" + nameof(OrgStructure))]
    [Tags(nameof(OrgStructure))]
    public class WorkFlowOrgStructureControllerV2 : WorkFlowOrgStructureControllerV1 {

        /// <summary>
        /// The contract is kept by the base class as _orgStructureSystem. This class adds no state
        /// of its own.
        /// </summary>
        public WorkFlowOrgStructureControllerV2(IOrgStructureContract orgStructureSystem) : base(orgStructureSystem) {
        }

        
        [HttpGet("get-user-list")]
        public ActionResult<IEnumerable<WorkFlow_GetUserListOutputDto>> GetUserList() {

            // ReadToEnumerable reads the contract result into the output DTO, so the DTO's members
            // have to fit what GetUserList returns.
            var x = _orgStructureSystem.GetUserList()
                                                     .ReadToEnumerable<WorkFlow_GetUserListOutputDto>();

            return Ok(x);
        }

        
        /// <summary>
        /// Both filters are nullable query values. An omitted one reaches the contract as null, and
        /// the contract decides how null narrows the result.
        /// </summary>
        [HttpGet("get-role-sign-by-user")]
        public ActionResult<IEnumerable<GetRoleSignByUserOutputDto>> GetRoleSignByUser(
                [FromQuery]
            int? roleId,
                [FromQuery]
            int? userId) {

            var x = _orgStructureSystem.GetRoleSignByUser(roleId, userId)
                                                         .ReadToEnumerable<GetRoleSignByUserOutputDto>();

            return Ok(x);
        }

        /// <summary>
        /// Получение должностей пользователя
        /// </summary>
        /// <param name="userId"> Id пользователя </param>
        [HttpGet("get-role-list-for-user")]
        public ActionResult<IEnumerable<GetRoleListForUserOutputDto>> GetRoleListForUser(int userId) {
            var x = _orgStructureSystem.GetRoleListForUser(userId)
                                                     .ReadToEnumerable<GetRoleListForUserOutputDto>();

            return Ok(x);
        }

        /// <summary>
        /// Выборка пользователей, которым назначена должность
        /// </summary>
        /// <param name="roleId"> Id должности </param>
        [HttpGet("get-user-list-for-role")]
        public ActionResult<IEnumerable<GetUserListForRoleOutputDto>> GetUserListForRole(int roleId) {
            var x = _orgStructureSystem.GetUserListForRole(roleId)
                                                     .ReadToEnumerable<GetUserListForRoleOutputDto>();

            return Ok(x);
        }


        
        [HttpGet("is-leader-of-unit")]
        public ActionResult<IsLeaderOfUnitOutputDto> IsLeaderOfUnit(int actorId, int departmentId) {
            // First() keeps exactly one row and drops any others. If the contract yields no row,
            // it throws InvalidOperationException and the request fails without a body.
            var x = _orgStructureSystem.IsLeaderOfUnit(actorId, departmentId)
                                                     .ReadToEnumerable<IsLeaderOfUnitOutputDto>()
                                                     .First();

            return Ok(x);
        }

        
        [HttpGet("is-leader-of-user")]
        public ActionResult<IsLeaderOfUserOutputDto> IsLeaderOfUser(int chiefId, int actorId) {
            // Same single-row rule as IsLeaderOfUnit: an empty result throws. chiefId is passed
            // first and actorId second, in the order the contract call takes them.
            var x = _orgStructureSystem.IsLeaderOfUser(chiefId, actorId)
                                                     .ReadToEnumerable<IsLeaderOfUserOutputDto>()
                                                     .First();

            return Ok(x);
        }


        /// <summary>
        /// Перечень подразделений и пользователей в интерфейсе 'Адресная книга', отображаемые в дереве.
        /// </summary>
        /// <param name="mode">Режим вывода: </param>
        [HttpGet("get-address-book-tree")]
        public IActionResult GetAddressBookTree(int parent, int signRoleId
                , GetAddressBookTreeOutputModes mode) {

            // Each case delegates to the matching per-mode action, so the response shape follows
            // that action's DTO. That is why this method returns IActionResult rather than one
            // typed list. For example, mode=Units_and_posts lands in GetAddressBookTreeMode4, and
            // the contract receives mode 4. A new mode needs an enum member, a case here and its
            // own action.
            switch (mode) {

                case GetAddressBookTreeOutputModes.Units_and_posts_and_users_include_posts_which_not_assigned_to_any_user:
                    return GetAddressBookTreeMode1(parent, signRoleId);

                case GetAddressBookTreeOutputModes.Users_which_assigned_specified_post:
                    return GetAddressBookTreeMode2(parent, signRoleId);

                case GetAddressBookTreeOutputModes.Units_and_posts_include_posts_which_not_assigned_to_any_user:
                    return GetAddressBookTreeMode3(parent, signRoleId);

                case GetAddressBookTreeOutputModes.Units_and_posts:
                    return GetAddressBookTreeMode4(parent, signRoleId);

                case GetAddressBookTreeOutputModes.Units_and_posts_and_users_which_current_user_assigned_to_post:
                    return GetAddressBookTreeMode5(parent, signRoleId);

                case GetAddressBookTreeOutputModes.Units_and_posts_which_current_user_assigned_to_post:
                    return GetAddressBookTreeMode6(parent, signRoleId);

                case GetAddressBookTreeOutputModes.Units_and_posts_and_users_which_current_user_assigned_to_post_with_ordering:
                    return GetAddressBookTreeMode105(parent, signRoleId);

                case GetAddressBookTreeOutputModes.Units_and_posts_which_current_user_assigned_to_post_with_ordering:
                    return GetAddressBookTreeMode106(parent, signRoleId);
            }

            // Reached for any mode value without a case above. The reply is 422 with the mode
            // value in the message, not an empty list.
            return UnprocessableEntity($"Режим вывода {nameof(GetAddressBookTreeOutputModes)} = {mode} не существует");
        }

        /// <summary>
        /// Перечень подразделений и пользователей в интерфейсе 'Адресная книга', отображаемые в дереве.
        /// </summary>
        /// <remarks>
        /// https://localhost:7037/api/v3/OrgStructure/get-address-book-tree-mode-1?parent=0&signRoleId=-1<br />
        /// Пример ответа:
        /// <code>
        /// {
        /// [
        ///    { "Id": 2, "BeginDate": "0001-01-01T00:00:00", "Code": "001", "Name": "001 - Генеральный директор", "ParentId": null, "ParentName": null, "ChildCount": 1, "IsGroup": false, "ObjectType": "Должность", "Поле1": null, "CategoryId": 73, "CategoryOpType": "PLM_USERS#13", "TypeName": null, "AdditionalInfoName": null },
        ///    { "Id": 3, "BeginDate": "0001-01-01T00:00:00", "Code": "002", "Name": "002 - Начальник финансового отдела", "ParentId": null, "ParentName": null, "ChildCount": 2, "IsGroup": false, "ObjectType": "Должность", "Поле1": null, "CategoryId": 73, "CategoryOpType": "PLM_USERS#13", "TypeName": null, "AdditionalInfoName": null },
        ///    { "Id": 4, "BeginDate": "0001-01-01T00:00:00", "Code": "003", "Name": "003 - Бухгалтер", "ParentId": null, "ParentName": null, "ChildCount": 0, "IsGroup": false, "ObjectType": "Должность", "Поле1": null, "CategoryId": 73, "CategoryOpType": "PLM_USERS#13", "TypeName": null, "AdditionalInfoName": null },
        ///    { "Id": 5, "BeginDate": "0001-01-01T00:00:00", "Code": "004", "Name": "004 - Кассир", "ParentId": null, "ParentName": null, "ChildCount": 0, "IsGroup": false, "ObjectType": "Должность", "Поле1": null, "CategoryId": 73, "CategoryOpType": "PLM_USERS#13", "TypeName": null, "AdditionalInfoName": null },
        ///    { "Id": 6, "BeginDate": "0001-01-01T00:00:00", "Code": "005", "Name": "005 - Коммерческий директор", "ParentId": null, "ParentName": null, "ChildCount": 3, "IsGroup": false, "ObjectType": "Должность", "Поле1": null, "CategoryId": 73, "CategoryOpType": "PLM_USERS#13", "TypeName": null, "AdditionalInfoName": null },
        ///    { "Id": 7, "BeginDate": "0001-01-01T00:00:00", "Code": "006", "Name": "006 - Заместитель коммерческого директора", "ParentId": null, "ParentName": null, "ChildCount": 0, "IsGroup": false, "ObjectType": "Должность", "Поле1": null, "CategoryId": 73, "CategoryOpType": "PLM_USERS#13", "TypeName": null, "AdditionalInfoName": null },
        ///    { "Id": 8, "BeginDate": "0001-01-01T00:00:00", "Code": "007", "Name": "007 - Начальник отдела логистики", "ParentId": null, "ParentName": null, "ChildCount": 2, "IsGroup": false, "ObjectType": "Должность", "Поле1": null, "CategoryId": 73, "CategoryOpType": "PLM_USERS#13", "TypeName": null, "AdditionalInfoName": null },
        ///    { "Id": 9, "BeginDate": "0001-01-01T00:00:00", "Code": "008", "Name": "008 - Логист", "ParentId": null, "ParentName": null, "ChildCount": 0, "IsGroup": false, "ObjectType": "Должность", "Поле1": null, "CategoryId": 73, "CategoryOpType": "PLM_USERS#13", "TypeName": null, "AdditionalInfoName": null },
        ///    { "Id": 10, "BeginDate": "0001-01-01T00:00:00", "Code": "009", "Name": "009 - Филиал в г. Калининград", "ParentId": null, "ParentName": null, "ChildCount": 1, "IsGroup": true, "ObjectType": "Подразделение", "Поле1": null, "CategoryId": 72, "CategoryOpType": "PLM_USERS#12", "TypeName": null, "AdditionalInfoName": "Встроенное" },
        ///    { "Id": 11, "BeginDate": "0001-01-01T00:00:00", "Code": "010", "Name": "010 - Филиал в г. Москва", "ParentId": null, "ParentName": null, "ChildCount": 0, "IsGroup": true, "ObjectType": "Подразделение", "Поле1": null, "CategoryId": 72, "CategoryOpType": "PLM_USERS#12", "TypeName": null, "AdditionalInfoName": "Встроенное" },
        ///    { "Id": 12, "BeginDate": "0001-01-01T00:00:00", "Code": "001", "Name": "001 - Руководство", "ParentId": null, "ParentName": null, "ChildCount": 2, "IsGroup": true, "ObjectType": "Подразделение", "Поле1": null, "CategoryId": 72, "CategoryOpType": "PLM_USERS#12", "TypeName": null, "AdditionalInfoName": "Встроенное" },
        ///    { "Id": 13, "BeginDate": "0001-01-01T00:00:00", "Code": "002", "Name": "002 - Финансовый отдел", "ParentId": null, "ParentName": null, "ChildCount": 2, "IsGroup": true, "ObjectType": "Подразделение", "Поле1": null, "CategoryId": 72, "CategoryOpType": "PLM_USERS#12", "TypeName": null, "AdditionalInfoName": "Встроенное" },
        ///    { "Id": 14, "BeginDate": "0001-01-01T00:00:00", "Code": "003", "Name": "003 - Коммерческий отдел", "ParentId": null, "ParentName": null, "ChildCount": 4, "IsGroup": true, "ObjectType": "Подразделение", "Поле1": null, "CategoryId": 72, "CategoryOpType": "PLM_USERS#12", "TypeName": null, "AdditionalInfoName": "Встроенное" },
        ///    { "Id": 15, "BeginDate": "0001-01-01T00:00:00", "Code": "004", "Name": "004 - Отдел логистики", "ParentId": null, "ParentName": null, "ChildCount": 4, "IsGroup": true, "ObjectType": "Подразделение", "Поле1": null, "CategoryId": 72, "CategoryOpType": "PLM_USERS#12", "TypeName": null, "AdditionalInfoName": "Встроенное" }
        /// ]
        /// }
        /// </code>
        /// </remarks>
        [HttpGet("get-address-book-tree-mode-1")]
        [ProducesResponseType(200, Type = typeof(IEnumerable<GetAddressBookTreeMode1OutputDto>))]
        public IActionResult GetAddressBookTreeMode1(int parent, int signRoleId) {

            // The mode number is the second contract argument. It must stay in step with the route
            // suffix "mode-1" and with the DTO these rows are read into, or the dispatcher and the
            // direct route disagree.
            var x = _orgStructureSystem.GetAddressBookTree(parent, 1, signRoleId)
                                                     .ReadToEnumerable<GetAddressBookTreeMode1OutputDto>();

            return Ok(x);
        }

        /// <summary>
        /// Перечень пользователей ассоциированные с заданной должностью в интерфейсе 'Адресная книга'
        /// </summary>
        /// <remarks>
        /// https://localhost:7037/api/v3/OrgStructure/get-address-book-tree-mode-2?parent=0&signRoleId=-1
        /// </remarks>
        [HttpGet("get-address-book-tree-mode-2")]
        [ProducesResponseType(200, Type = typeof(IEnumerable<GetAddressBookTreeMode2OutputDto>))]
        public IActionResult GetAddressBookTreeMode2(int parent, int signRoleId) {

            // Mode 2 makes the same contract call as mode 1. Only the mode number and the DTO
            // differ, and those two must change together.
            var x = _orgStructureSystem.GetAddressBookTree(parent, 2, signRoleId)
                                                         .ReadToEnumerable<GetAddressBookTreeMode2OutputDto>();

            return Ok(x);
        }

        /// <summary>
        /// Отображение сведений по подразделениям, должностям и пользователям в интерфейсе 'Адресная книга'<br/>
        /// Функция дополняет перечень должностей, еще не занятых другими пользователям, фиктивным пользователем.
        /// </summary>
        /// <remarks>
        /// https://localhost:7037/api/v3/OrgStructure/get-address-book-tree-mode-3?parent=0&signRoleId=-1
        /// </remarks>
        [HttpGet("get-address-book-tree-mode-3")]
        [ProducesResponseType(200, Type = typeof(IEnumerable<GetAddressBookTreeMode3OutputDto>))]
        public IActionResult GetAddressBookTreeMode3(int parent, int signRoleId) {

            // Mode 3. Its DTO has to accept every row this mode returns, including the extra rows
            // the summary describes for posts not yet assigned.
            var x = _orgStructureSystem.GetAddressBookTree(parent, 3, signRoleId)
                                                         .ReadToEnumerable<GetAddressBookTreeMode3OutputDto>();

            return Ok(x);
        }

        /// <summary>
        /// Отображает должности с подразделением в интерфейсе 'Адресная книга'
        /// </summary>
        /// <remarks>
        /// https://localhost:7037/api/v3/OrgStructure/get-address-book-tree-mode-4?parent=0&signRoleId=-1
        /// </remarks>
        [HttpGet("get-address-book-tree-mode-4")]
        [ProducesResponseType(200, Type = typeof(IEnumerable<GetAddressBookTreeMode4OutputDto>))]
        public IActionResult GetAddressBookTreeMode4(int parent, int signRoleId) {

            // Mode 4. The number, the route suffix and GetAddressBookTreeMode4OutputDto must all
            // refer to the same mode.
            var x = _orgStructureSystem.GetAddressBookTree(parent, 4, signRoleId)
                                                         .ReadToEnumerable<GetAddressBookTreeMode4OutputDto>();

            return Ok(x);
        }

        /// <summary>
        /// Отображает подразделения с должностями и устанавливает признак наличия назначения пользователя
        /// </summary>
        /// <remarks>
        /// https://localhost:7037/api/v3/OrgStructure/get-address-book-tree-mode-5?parent=-1&signRoleId=-1
        /// </remarks>
        [HttpGet("get-address-book-tree-mode-5")]
        [ProducesResponseType(200, Type = typeof(IEnumerable<GetAddressBookTreeMode5OutputDto>))]
        public IActionResult GetAddressBookTreeMode5(int parent, int signRoleId) {

            // Mode 5. Its remarks example passes parent=-1, unlike modes 1 to 4, which use
            // parent=0. The value goes to the contract as given.
            var x = _orgStructureSystem.GetAddressBookTree(parent, 5, signRoleId)
                                                         .ReadToEnumerable<GetAddressBookTreeMode5OutputDto>();

            return Ok(x);
        }

        /// <summary>
        /// Отображает подразделения с должностями
        /// </summary>
        /// <remarks>
        /// https://localhost:7037/api/v3/OrgStructure/get-address-book-tree-mode-6?parent=-1&signRoleId=-1
        /// </remarks>
        [HttpGet("get-address-book-tree-mode-6")]
        [ProducesResponseType(200, Type = typeof(IEnumerable<GetAddressBookTreeMode6OutputDto>))]
        public IActionResult GetAddressBookTreeMode6(int parent, int signRoleId) {

            // Mode 6. The mode number, the route suffix and the DTO type all stay in step.
            var x = _orgStructureSystem.GetAddressBookTree(parent, 6, signRoleId)
                                                         .ReadToEnumerable<GetAddressBookTreeMode6OutputDto>();

            return Ok(x);
        }


        /// <summary>
        /// Выборка информации о подразделениях и пользователях рабочей группы для интерфейса "Адресная книга" с сортировкой по наименованию
        /// </summary>
        /// <remarks>
        /// https://localhost:7037/api/v3/OrgStructure/get-address-book-tree-mode-105?parent=-1&signRoleId=-1<br />
        /// Пример ответа:
        /// <code>
        /// {
        /// [
        ///   { "Id": 12, "BeginDate": "0001-01-01T00:00:00", "Code": "001", "Name": "001 - Руководство", "ParentId": null, "ParentName": null, "ChildCount": 2, "IsGroup": true, "ObjectType": "Подразделение", "Поле1": null, "CategoryId": 72, "CategoryOpType": "PLM_USERS#12", "TypeName": null, "AdditionalInfoName": "Встроенное" },
        ///   { "Id": 22, "BeginDate": "0001-01-01T00:00:00", "Code": "002", "Name": "002 - Финансовый отдел", "ParentId": null, "ParentName": null, "ChildCount": 1, "IsGroup": false, "ObjectType": "Должность", "Поле1": null, "CategoryId": 73, "CategoryOpType": "PLM_USERS#13", "TypeName": null, "AdditionalInfoName": null },
        ///   { "Id": 14, "BeginDate": "0001-01-01T00:00:00", "Code": "003", "Name": "003 - Коммерческий отдел", "ParentId": null, "ParentName": null, "ChildCount": 4, "IsGroup": true, "ObjectType": "Подразделение", "Поле1": null, "CategoryId": 72, "CategoryOpType": "PLM_USERS#12", "TypeName": null, "AdditionalInfoName": "Встроенное" },
        ///   { "Id": 15, "BeginDate": "0001-01-01T00:00:00", "Code": "004", "Name": "004 - Отдел логистики", "ParentId": null, "ParentName": null, "ChildCount": 4, "IsGroup": true, "ObjectType": "Подразделение", "Поле1": null, "CategoryId": 72, "CategoryOpType": "PLM_USERS#12", "TypeName": null, "AdditionalInfoName": "Встроенное" }
        /// ]
        /// </code>
        /// </remarks> 
        [HttpGet("get-address-book-tree-mode-105")]
        [ProducesResponseType(200, Type = typeof(IEnumerable<GetAddressBookTreeMode105OutputDto>))]
        public IActionResult GetAddressBookTreeMode105(int parent, int signRoleId) {

            // By the enum member names, 105 is the ordered counterpart of mode 5. The contract
            // receives the literal 105, not 5 plus a separate ordering flag.
            var x = _orgStructureSystem.GetAddressBookTree(parent, 105, signRoleId)
                                                         .ReadToEnumerable<GetAddressBookTreeMode105OutputDto>();

            return Ok(x);
        }

        /// <summary>
        /// Выборка информации о подразделениях рабочей группы для интерфейса "Адресная книга" с сортировкой по наименованию
        /// </summary>
        /// <remarks>
        /// https://localhost:7037/api/v3/OrgStructure/get-address-book-tree-mode-106?parent=0&signRoleId=-1
        /// </remarks>
        [HttpGet("get-address-book-tree-mode-106")]
        [ProducesResponseType(200, Type = typeof(IEnumerable<GetAddressBookTreeMode106OutputDto>))]
        public IActionResult GetAddressBookTreeMode106(int parent, int signRoleId) {

            // By the enum member names, 106 is the ordered counterpart of mode 6, and it is passed
            // literally as 106.
            var x = _orgStructureSystem.GetAddressBookTree(parent, 106, signRoleId)
                                                         .ReadToEnumerable<GetAddressBookTreeMode106OutputDto>();

            return Ok(x);
        }

    }
}
