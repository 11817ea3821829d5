/*
 * Exposes object, version and link queries over HTTP for API versions 3.0, 4.0 and 5.0. Each
 * action forwards route, query or body values to the IObjectInfoContract instance inherited from
 * the base controller, maps the result into versioned DTOs with ReadToEnumerable and wraps it in
 * Ok. Many routes are declared by two actions that differ only in MapToApiVersion, so the
 * requested API version decides which DTO shape a client receives. Mode dispatchers switch on an
 * enum and call the per-mode actions as plain methods, answering BadRequest for unmatched values.
 * Text-attribute actions go through a facade that the constructor builds once over the same
 * contract.
 */
using Asp.Versioning;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutLinkOutputDtos;
using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Attributes; // для TestCoverage
using Welletec.Plm.AppServer.WebApi.Controllers.NewVersions.ObjectsInfo; // TextAttributeInfoFacade
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ObjectInfo
{
    /// <summary>
    /// Контроллер для информации по объектам
    /// </summary>
    [Tags("ObjectInfo")]
    [ApiVersion("3.0"), ApiVersion("4.0"), ApiVersion("5.0")]
    public class ObjectInfoControllerV3 : ObjectInfoControllerV2
    {
        /// <summary>
        /// Shared by every text-plain-value action. It is built from the same contract instance
        /// that is handed to the base constructor, so facade calls and the inherited
        /// _objectInfoSystem calls reach one backend object.
        /// </summary>
        private readonly TextAttributeInfoFacade _textAttributeInfoFacade;

        #region Конструкторы
        /// <summary>
        /// Passes both contracts to the base controller first and then builds the facade, so the
        /// facade wraps exactly the objectInfoSystem that the inherited queries use.
        /// objectSearchSystem is used only by the base class.
        /// </summary>
        public ObjectInfoControllerV3(IObjectInfoContract objectInfoSystem, IObjectSearchContract objectSearchSystem) : base(objectInfoSystem, objectSearchSystem)
        {
            _textAttributeInfoFacade = new TextAttributeInfoFacade(objectInfoSystem);
        }
        #endregion
        #region Методы

        /// <summary>
        /// Получение информации о связи
        /// </summary>
        /// <param name="idLink">Идентификатор связи</param>
        /// <param name="mode">
        /// Режимы вывода:
        /// - 1 - Общая информация о связи (между объектами)
        /// - 2 - Объекты, ассоциированные со связью
        /// </param>
        /// <returns></returns>
        [MapToApiVersion("3.0")]
        [HttpGet("get-info-about-link")]
        public IActionResult GetInfoAboutLink_V3(int idLink, GetInfoAboutLinkOutputModes mode)
        {
            // Values that match neither case fall to the default branch, which answers 400 and
            // puts the numeric value of mode in the message. The two known modes call the mode
            // actions as ordinary methods, so those actions' own route and version attributes play
            // no part in this path.
            switch (mode)
            {
                case GetInfoAboutLinkOutputModes.Common_info_about_link_between_objects: return GetInfoAboutLinkMode1_V3(idLink);
                case GetInfoAboutLinkOutputModes.Objects_associated_link: return GetInfoAboutLinkMode2_V3(idLink);
                default: return BadRequest($"Режим вывода с номером \"{(int)mode}\" не существует");
            }
        }
        /// <summary>
        /// Serves the same route for 4.0 and 5.0. The parameter is named linkId instead of idLink,
        /// so clients of these versions must send the query key linkId. The switch dispatches to
        /// the _V4 mode methods, which differ from the 3.0 ones only in their DTO types.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-info-about-link")]
        public IActionResult GetInfoAboutLink_V4(int linkId, GetInfoAboutLinkOutputModes mode)
        {
            switch (mode)
            {
                case GetInfoAboutLinkOutputModes.Common_info_about_link_between_objects: return GetInfoAboutLinkMode1_V4(linkId);
                case GetInfoAboutLinkOutputModes.Objects_associated_link: return GetInfoAboutLinkMode2_V4(linkId);
                default: return BadRequest($"Режим вывода с номером \"{(int)mode}\" не существует");
            }
        }

        /// <summary>
        /// Режим вывода - Общая информация о связи (между объектами)
        /// </summary>
        /// <param name="idLink">Идентификатор связи</param>
        /// <returns></returns>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutLinkMode1OutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-link-mode-1")]
        public IActionResult GetInfoAboutLinkMode1_V3(int idLink)
        {
            // Sends the link id together with the integer of the mode-1 enum member, which tells
            // the contract which result set to produce. ReadToEnumerable then maps the rows to the
            // 3.0 DTO.
            return Ok(_objectInfoSystem.GetInfoAboutLink(idLink, (int)GetInfoAboutLinkOutputModes.Common_info_about_link_between_objects).ReadToEnumerable<V3_GetInfoAboutLinkMode1OutputDto>());
        }
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetInfoAboutLinkMode1OutputDto_V4>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-link-mode-1")]
        public IActionResult GetInfoAboutLinkMode1_V4(int linkId)
        {
            // Makes the same backend call with the same mode code as the 3.0 action. Only the
            // target DTO differs, which is how 4.0 and 5.0 get a different response shape from an
            // identical query.
            return Ok(_objectInfoSystem.GetInfoAboutLink(linkId, (int)GetInfoAboutLinkOutputModes.Common_info_about_link_between_objects).ReadToEnumerable<GetInfoAboutLinkMode1OutputDto_V4>());
        }

        /// <summary>
        /// Режим вывода - Объекты, ассоциированные со связью
        /// </summary>
        /// <param name="idLink">Идентификатор связи</param>
        /// <returns></returns>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutLinkMode2OutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-link-mode-2")]
        public IActionResult GetInfoAboutLinkMode2_V3(int idLink)
        {
            // Uses the Objects_associated_link code, so the contract returns the objects attached
            // to the link rather than the link summary. The mapped sequence goes to Ok without
            // ToList, unlike several of the 4.0 actions below.
            return Ok(_objectInfoSystem.GetInfoAboutLink(idLink, (int)GetInfoAboutLinkOutputModes.Objects_associated_link).ReadToEnumerable<V3_GetInfoAboutLinkMode2OutputDto>());
        }
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetInfoAboutLinkMode2OutputDto_V4>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-link-mode-2")]
        public IActionResult GetInfoAboutLinkMode2_V4(int linkId)
        {
            // 4.0/5.0 twin of the mode-2 action. The backend call and code are the same; only the
            // DTO type changes.
            return Ok(_objectInfoSystem.GetInfoAboutLink(linkId, (int)GetInfoAboutLinkOutputModes.Objects_associated_link).ReadToEnumerable<GetInfoAboutLinkMode2OutputDto_V4>());
        }

        /// <summary>
        /// Получение информации об объекте
        /// Возможные data_mode:
        /// - 2 - Атрибуты объекта (исключены системные атрибуты)
        /// - 3 - Все атрибуты объекта
        /// - 7 - Файлы документа
        /// - 9 - Доступные переходы по объекту
        /// - 10 - Объекты для построения относительного пути объекта
        /// - 12 - Пользователь, захвативший объект в рабочий проект
        /// - 13 - Владелец-пользователь объекта 
        /// - 15 - Полная информации о объекте
        /// - 16 - Данные БО
        /// - 19 - Роли, участвующие в подписании объекта
        /// - 20 - Варианты хранения для объекта
        /// - 22 - Пользователи, посты, подразделения у которых есть прямые права на объект
        /// - 23 - Пользователи, посты, подразделения у которых есть ролевые права на объект и тип объекта и состояние 
        /// </summary>
        /// <param name="typeName">Тип объекта</param>
        /// <param name="productName">Изделие</param>
        /// <param name="versionNumber">Версия</param>
        /// <param name="idVersion">
        /// Идентификатор версии объекта.
        /// Если не равно 0, то объект определяется по idVersion 
        /// (тогда параметры typeName, productName, versionNumber будут проигнорированы)
        /// </param>
        /// <param name="mode">
        /// Режимы вывода:
        /// - 2 - Атрибуты объекта (исключены системные атрибуты)
        /// - 3 - Все атрибуты объекта
        /// - 7 - Файлы документа
        /// - 9 - Доступные переходы по объекту
        /// - 10 - Объекты для построения относительного пути объекта
        /// - 12 - Пользователь, захвативший объект в рабочий проект
        /// - 13 - Владелец-пользователь объекта 
        /// - 15 - Полная информации о объекте
        /// - 16 - Данные БО
        /// - 19 - Роли, участвующие в подписании объекта
        /// - 20 - Варианты хранения для объекта
        /// - 22 - Пользователи, посты, подразделения у которых есть прямые права на объект
        /// - 23 - Пользователи, посты, подразделения у которых есть ролевые права на объект и тип объекта и состояние 
        /// </param>
        /// <returns></returns>
        [MapToApiVersion("3.0")]
        [HttpGet("get-info-about-version")]
        public IActionResult V3_GetInfoAboutVersion(string typeName, string productName, string versionNumber, int idVersion, V3_GetInfoAboutVersionOutputModes mode)
        {
            // Each known mode forwards the four identifying arguments unchanged to its per-mode
            // action. Nothing here checks the documented rule that a non-zero idVersion overrides
            // the three names. Unmatched values answer 400 with the numeric mode.
            switch (mode)
            {
                case V3_GetInfoAboutVersionOutputModes.Object_attributes_exclude_system_attributes: return V3_GetInfoAboutVersionMode2(typeName, productName, versionNumber, idVersion);
                case V3_GetInfoAboutVersionOutputModes.All_object_attributes: return V3_GetInfoAboutVersionMode3(typeName, productName, versionNumber, idVersion);
                case V3_GetInfoAboutVersionOutputModes.Document_files: return V3_GetInfoAboutVersionMode7(typeName, productName, versionNumber, idVersion);
                case V3_GetInfoAboutVersionOutputModes.States_for_transition: return V3_GetInfoAboutVersionMode9(typeName, productName, versionNumber, idVersion);
                case V3_GetInfoAboutVersionOutputModes.Objects_for_build_object_path: return V3_GetInfoAboutVersionMode10(typeName, productName, versionNumber, idVersion);
                case V3_GetInfoAboutVersionOutputModes.User_whose_work_project_has_locked_object: return V3_GetInfoAboutVersionMode12(typeName, productName, versionNumber, idVersion);
                case V3_GetInfoAboutVersionOutputModes.User_which_owned_and_changed_object: return V3_GetInfoAboutVersionMode13(typeName, productName, versionNumber, idVersion);
                case V3_GetInfoAboutVersionOutputModes.Object_full_info: return V3_GetInfoAboutVersionMode15(typeName, productName, versionNumber, idVersion);
                case V3_GetInfoAboutVersionOutputModes.Object_BO_data: return V3_GetInfoAboutVersionMode16(typeName, productName, versionNumber, idVersion);
                case V3_GetInfoAboutVersionOutputModes.Object_sign_roles: return V3_GetInfoAboutVersionMode19(typeName, productName, versionNumber, idVersion);
                case V3_GetInfoAboutVersionOutputModes.Object_change_variants: return V3_GetInfoAboutVersionMode20(typeName, productName, versionNumber, idVersion);
                case V3_GetInfoAboutVersionOutputModes.Users_and_posts_and_units_which_have_direct_rights_from_object: return V3_GetInfoAboutVersionMode22(typeName, productName, versionNumber, idVersion);
                case V3_GetInfoAboutVersionOutputModes.Users_and_posts_and_units_which_have_role_rights_from_object_type_and_state: return V3_GetInfoAboutVersionMode23(typeName, productName, versionNumber, idVersion);
                default: return BadRequest($"Режим вывода с номером \"{(int)mode}\" не существует");
            }
        }
        /// <summary>
        /// Mirrors the 3.0 dispatcher but binds V4_GetInfoAboutVersionOutputModes. Only the
        /// all-attributes, full-info and access-rights cases go to V4 methods with their own DTOs.
        /// Every other case reuses the V3 method, so those modes answer the same way in all three
        /// versions. The access-rights case has no 3.0 counterpart.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-info-about-version")]

        public IActionResult V4_GetInfoAboutVersion(string typeName, string productName, string versionNumber, int idVersion, V4_GetInfoAboutVersionOutputModes mode)
        {
            switch (mode)
            {
                // The attributes-without-system mode is shared with 3.0, so both versions receive
                // V3_GetInfoAboutVersionMode2OutputDto rows.
                case V4_GetInfoAboutVersionOutputModes.Object_attributes_exclude_system_attributes: return V3_GetInfoAboutVersionMode2(typeName, productName, versionNumber, idVersion);
                case V4_GetInfoAboutVersionOutputModes.All_object_attributes: return V4_GetInfoAboutVersionMode3(typeName, productName, versionNumber, idVersion);
                case V4_GetInfoAboutVersionOutputModes.Document_files: return V3_GetInfoAboutVersionMode7(typeName, productName, versionNumber, idVersion);
                case V4_GetInfoAboutVersionOutputModes.States_for_transition: return V3_GetInfoAboutVersionMode9(typeName, productName, versionNumber, idVersion);
                case V4_GetInfoAboutVersionOutputModes.Objects_for_build_object_path: return V3_GetInfoAboutVersionMode10(typeName, productName, versionNumber, idVersion);
                case V4_GetInfoAboutVersionOutputModes.User_whose_work_project_has_locked_object: return V3_GetInfoAboutVersionMode12(typeName, productName, versionNumber, idVersion);
                case V4_GetInfoAboutVersionOutputModes.User_which_owned_and_changed_object: return V3_GetInfoAboutVersionMode13(typeName, productName, versionNumber, idVersion);
                case V4_GetInfoAboutVersionOutputModes.Object_full_info: return V4_GetInfoAboutVersionMode15(typeName, productName, versionNumber, idVersion);
                case V4_GetInfoAboutVersionOutputModes.Object_BO_data: return V3_GetInfoAboutVersionMode16(typeName, productName, versionNumber, idVersion);
                case V4_GetInfoAboutVersionOutputModes.Object_sign_roles: return V3_GetInfoAboutVersionMode19(typeName, productName, versionNumber, idVersion);
                case V4_GetInfoAboutVersionOutputModes.Object_change_variants: return V3_GetInfoAboutVersionMode20(typeName, productName, versionNumber, idVersion);
                case V4_GetInfoAboutVersionOutputModes.Users_and_posts_and_units_which_have_direct_rights_from_object: return V3_GetInfoAboutVersionMode22(typeName, productName, versionNumber, idVersion);
                case V4_GetInfoAboutVersionOutputModes.Users_and_posts_and_units_which_have_role_rights_from_object_type_and_state: return V3_GetInfoAboutVersionMode23(typeName, productName, versionNumber, idVersion);
                case V4_GetInfoAboutVersionOutputModes.Users_and_posts_and_units_which_have_rights_on_access_to_object: return V4_GetInfoAboutVersionMode25(typeName, productName, versionNumber, idVersion);
                default: return BadRequest($"Режим вывода с номером \"{(int)mode}\" не существует");
            }
        }

        /// <summary>
        /// Режим вывода - Атрибуты объекта (исключены системные атрибуты)
        /// </summary>
        /// <param name="typeName">Тип объекта</param>
        /// <param name="productName">Изделие</param>
        /// <param name="versionNumber">Версия</param>
        /// <param name="idVersion">
        /// Идентификатор версии объекта.
        /// Если не равно 0, то объект определяется по idVersion 
        /// (тогда параметры typeName, productName, versionNumber будут проигнорированы)
        /// </param>
        /// <returns></returns>
        [MapToApiVersion("3.0")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode2OutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-version-mode-2")]
        public IActionResult V3_GetInfoAboutVersionMode2(string typeName, string productName, string versionNumber, int idVersion)
        {
            // The mode code comes from the V3 enum even when this action is reached through the
            // 4.0 dispatcher, so the backend sees the same integer in every version.
            return Ok(_objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, (int)V3_GetInfoAboutVersionOutputModes.Object_attributes_exclude_system_attributes).ReadToEnumerable<V3_GetInfoAboutVersionMode2OutputDto>());
        }

        /// <summary>
        /// Режим вывода - Все атрибуты объекта
        /// </summary>
        /// <param name="typeName">Тип объекта</param>
        /// <param name="productName">Изделие</param>
        /// <param name="versionNumber">Версия</param>
        /// <param name="idVersion">
        /// Идентификатор версии объекта.
        /// Если не равно 0, то объект определяется по idVersion 
        /// (тогда параметры typeName, productName, versionNumber будут проигнорированы)
        /// </param>
        /// <returns></returns>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode3OutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-version-mode-3")]
        public IActionResult V3_GetInfoAboutVersionMode3(string typeName, string productName, string versionNumber, int idVersion)
        {
            // 3.0 shape of the all-attributes mode, which includes system attributes. The 4.0 and
            // 5.0 clients of this route reach the V4 method below instead.
            return Ok(_objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, (int)V3_GetInfoAboutVersionOutputModes.All_object_attributes).ReadToEnumerable<V3_GetInfoAboutVersionMode3OutputDto>());
        }
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V4_GetInfoAboutVersionMode3OutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-version-mode-3")]
        public IActionResult V4_GetInfoAboutVersionMode3(string typeName, string productName, string versionNumber, int idVersion)
        {
            // Reuses the All_object_attributes code from the V3 enum for the backend call. As a
            // result, 3.0 and 4.0+ query the same data and differ only in the mapping to
            // V4_GetInfoAboutVersionMode3OutputDto.
            return Ok(_objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, (int)V3_GetInfoAboutVersionOutputModes.All_object_attributes).ReadToEnumerable<V4_GetInfoAboutVersionMode3OutputDto>());
        }

        /// <summary>
        /// Режим вывода - Файлы документа
        /// </summary>
        /// <param name="typeName">Тип объекта</param>
        /// <param name="productName">Изделие</param>
        /// <param name="versionNumber">Версия</param>
        /// <param name="idVersion">
        /// Идентификатор версии объекта.
        /// Если не равно 0, то объект определяется по idVersion 
        /// (тогда параметры typeName, productName, versionNumber будут проигнорированы)
        /// </param>
        /// <returns></returns>
        [MapToApiVersion("3.0")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode7OutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-version-mode-7")]
        public IActionResult V3_GetInfoAboutVersionMode7(string typeName, string productName, string versionNumber, int idVersion)
        {
            // The file listing comes from a dedicated contract method instead of
            // GetInfoAboutVersion with a mode code. Its out value is discarded, and
            // ReadToEnumerable is called with true here, unlike most reads in this class.
            var result = _objectInfoSystem.GetInfoAboutVersion7AsDataTable(typeName, productName, versionNumber, idVersion, out _)
                .ReadToEnumerable<V3_GetInfoAboutVersionMode7OutputDto>(true);
            return Ok(result);
        }

        /// <summary>
        /// Режим вывода - Информация о файлах нескольких объектах документа
        /// </summary>
        /// <param name="objectParams">Список параметров входных документов</param>
        [MapToApiVersion("3.0")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionsMode7OutputDto>), StatusCodes.Status200OK)]
        [HttpPost("get-info-about-versions-mode-7")]
        public ActionResult<IEnumerable<V3_GetInfoAboutVersionsMode7OutputDto>> V3_GetInfoAboutVersionsMode7([FromBody] IEnumerable<V3_GetInfoAboutVersionsMode7InputDto> objectParams)
        {
            // Collects one wrapper per request item, in the order of the request body. Duplicate
            // items in the body produce duplicate wrappers.
            var v3_GetInfoAboutVersionMode7OutputDto = new List<V3_GetInfoAboutVersionsMode7OutputDto>();

            //получаем информацию о файлах входных документов
            foreach (var item in objectParams)
            {
                // Each item gets its own contract call, so n items cost n backend queries. The
                // lookup follows the single-document action, with item.VersionId filling the
                // idVersion slot.
                var result = _objectInfoSystem.GetInfoAboutVersion7AsDataTable(item.TypeName, item.ProductName, item.VersionNumber, item.VersionId, out _)
                    .ReadToEnumerable<V3_GetInfoAboutVersionMode7OutputDto>(true);
                // DocumentId is copied from item.VersionId, not from the result rows. An item
                // identified only by type, product and version number, with VersionId 0, therefore
                // comes back with DocumentId 0. For example, items with VersionId 12 and 0 give
                // wrappers with DocumentId 12 and 0.
                v3_GetInfoAboutVersionMode7OutputDto.Add(new V3_GetInfoAboutVersionsMode7OutputDto()
                {
                    DocumentId = item.VersionId,
                    FileInfoCollection = result
                });

            }
            // An empty array in the body gives an empty list with status 200.
            return Ok(v3_GetInfoAboutVersionMode7OutputDto);
        }

        /// <summary>
        /// Режим вывода - Доступные переходы по объекту
        /// </summary>
        /// <param name="typeName">Тип объекта</param>
        /// <param name="productName">Изделие</param>
        /// <param name="versionNumber">Версия</param>
        /// <param name="idVersion">
        /// Идентификатор версии объекта.
        /// Если не равно 0, то объект определяется по idVersion 
        /// (тогда параметры typeName, productName, versionNumber будут проигнорированы)
        /// </param>
        /// <returns></returns>
        [MapToApiVersion("3.0")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode9OutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-version-mode-9")]
        public IActionResult V3_GetInfoAboutVersionMode9(string typeName, string productName, string versionNumber, int idVersion)
        {
            // Reached directly by all three versions and through both dispatchers. The
            // States_for_transition code asks the contract for the transitions available for the
            // object.
            return Ok(_objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, (int)V3_GetInfoAboutVersionOutputModes.States_for_transition).ReadToEnumerable<V3_GetInfoAboutVersionMode9OutputDto>());
        }

        /// <summary>
        /// Режим вывода - Объекты для построения относительного пути объекта
        /// </summary>
        /// <param name="typeName">Тип объекта</param>
        /// <param name="productName">Изделие</param>
        /// <param name="versionNumber">Версия</param>
        /// <param name="idVersion">
        /// Идентификатор версии объекта.
        /// Если не равно 0, то объект определяется по idVersion 
        /// (тогда параметры typeName, productName, versionNumber будут проигнорированы)
        /// </param>
        /// <returns></returns>
        [MapToApiVersion("3.0")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode10OutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-version-mode-10")]
        public IActionResult V3_GetInfoAboutVersionMode10(string typeName, string productName, string versionNumber, int idVersion)
        {
            // Rows from the Objects_for_build_object_path code are returned in whatever order the
            // contract supplies them. Nothing here sorts or filters them.
            return Ok(_objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, (int)V3_GetInfoAboutVersionOutputModes.Objects_for_build_object_path).ReadToEnumerable<V3_GetInfoAboutVersionMode10OutputDto>());
        }

        /// <summary>
        /// Режим вывода - Пользователь, захвативший объект в рабочий проект
        /// </summary>
        /// <param name="typeName">Тип объекта</param>
        /// <param name="productName">Изделие</param>
        /// <param name="versionNumber">Версия</param>
        /// <param name="idVersion">
        /// Идентификатор версии объекта.
        /// Если не равно 0, то объект определяется по idVersion 
        /// (тогда параметры typeName, productName, versionNumber будут проигнорированы)
        /// </param>
        /// <returns></returns>
        [MapToApiVersion("3.0")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode12OutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-version-mode-12")]
        public IActionResult V3_GetInfoAboutVersionMode12(string typeName, string productName, string versionNumber, int idVersion)
        {
            // Shared by 3.0, 4.0 and 5.0 with no V4 variant, so
            // V3_GetInfoAboutVersionMode12OutputDto is the response contract of all three
            // versions.
            return Ok(_objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, (int)V3_GetInfoAboutVersionOutputModes.User_whose_work_project_has_locked_object).ReadToEnumerable<V3_GetInfoAboutVersionMode12OutputDto>());
        }

        /// <summary>
        /// Режим вывода - Владелец-пользователь объекта
        /// </summary>
        /// <param name="typeName">Тип объекта</param>
        /// <param name="productName">Изделие</param>
        /// <param name="versionNumber">Версия</param>
        /// <param name="idVersion">
        /// Идентификатор версии объекта.
        /// Если не равно 0, то объект определяется по idVersion 
        /// (тогда параметры typeName, productName, versionNumber будут проигнорированы)
        /// </param>
        /// <returns></returns>
        [MapToApiVersion("3.0")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode13OutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-version-mode-13")]
        public IActionResult V3_GetInfoAboutVersionMode13(string typeName, string productName, string versionNumber, int idVersion)
        {
            // Follows the same pattern as the neighbouring modes; only the enum code and the
            // target DTO change.
            return Ok(_objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, (int)V3_GetInfoAboutVersionOutputModes.User_which_owned_and_changed_object).ReadToEnumerable<V3_GetInfoAboutVersionMode13OutputDto>());
        }

        /// <summary>
        /// Режим вывода - Полная информации о объекте
        /// </summary>
        /// <param name="typeName">Тип объекта</param>
        /// <param name="productName">Изделие</param>
        /// <param name="versionNumber">Версия</param>
        /// <param name="idVersion">
        /// Идентификатор версии объекта.
        /// Если не равно 0, то объект определяется по idVersion 
        /// (тогда параметры typeName, productName, versionNumber будут проигнорированы)
        /// </param>
        /// <returns></returns>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode15OutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-version-mode-15")]
        public IActionResult V3_GetInfoAboutVersionMode15(string typeName, string productName, string versionNumber, int idVersion)
        {
            // 3.0 shape of the full-information mode. For 4.0 and 5.0 the same path is served by
            // the V4 method below.
            return Ok(_objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, (int)V3_GetInfoAboutVersionOutputModes.Object_full_info).ReadToEnumerable<V3_GetInfoAboutVersionMode15OutputDto>());
        }
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V4_GetInfoAboutVersionMode15OutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-version-mode-15")]
        public IActionResult V4_GetInfoAboutVersionMode15(string typeName, string productName, string versionNumber, int idVersion)
        {
            // Sends the V3 Object_full_info code, so the backend data matches the 3.0 action. Only
            // the mapping into V4_GetInfoAboutVersionMode15OutputDto differs.
            return Ok(_objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, (int)V3_GetInfoAboutVersionOutputModes.Object_full_info).ReadToEnumerable<V4_GetInfoAboutVersionMode15OutputDto>());
        }

        /// <summary>
        /// Режим вывода - Данные БО
        /// </summary>
        /// <param name="typeName">Тип объект</param>
        /// <param name="productName">Изделие</param>
        /// <param name="versionNumber">Версия</param>
        /// <param name="idVersion">
        /// Идентификатор версии объекта.
        /// Если не равно 0, то объект определяется по idVersion 
        /// (тогда параметры typeName, productName, versionNumber будут проигнорированы)
        /// </param>
        /// <returns></returns>
        [MapToApiVersion("3.0")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode16OutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-version-mode-16")]
        public IActionResult V3_GetInfoAboutVersionMode16(string typeName, string productName, string versionNumber, int idVersion)
        {
            // BO data mode. This one method serves the route for every version, and the 4.0
            // dispatcher calls it too.
            return Ok(_objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, (int)V3_GetInfoAboutVersionOutputModes.Object_BO_data).ReadToEnumerable<V3_GetInfoAboutVersionMode16OutputDto>());
        }

        /// <summary>
        /// Режим вывода - Роли, участвующие в подписании объекта
        /// </summary>
        /// <param name="typeName">Тип объект</param>
        /// <param name="productName">Изделие</param>
        /// <param name="versionNumber">Версия</param>
        /// <param name="idVersion">
        /// Идентификатор версии объекта.
        /// Если не равно 0, то объект определяется по idVersion 
        /// (тогда параметры typeName, productName, versionNumber будут проигнорированы)
        /// </param>
        /// <returns></returns>
        [MapToApiVersion("3.0")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode19OutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-version-mode-19")]
        public IActionResult V3_GetInfoAboutVersionMode19(string typeName, string productName, string versionNumber, int idVersion)
        {
            // Signing-roles mode, reused unchanged by the 4.0 dispatcher, so all versions get the
            // same DTO.
            return Ok(_objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, (int)V3_GetInfoAboutVersionOutputModes.Object_sign_roles).ReadToEnumerable<V3_GetInfoAboutVersionMode19OutputDto>());
        }

        /// <summary>
        /// Режим вывода - Варианты хранения для объекта
        /// </summary>
        /// <param name="typeName">Тип объект</param>
        /// <param name="productName">Изделие</param>
        /// <param name="versionNumber">Версия</param>
        /// <param name="idVersion">
        /// Идентификатор версии объекта.
        /// Если не равно 0, то объект определяется по idVersion 
        /// (тогда параметры typeName, productName, versionNumber будут проигнорированы)
        /// </param>
        /// <returns></returns>
        [MapToApiVersion("3.0")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode20OutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-version-mode-20")]
        public IActionResult V3_GetInfoAboutVersionMode20(string typeName, string productName, string versionNumber, int idVersion)
        {
            // Object_change_variants code. The mapped rows are returned without materializing, as
            // in the other 3.0 mode actions.
            return Ok(_objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, (int)V3_GetInfoAboutVersionOutputModes.Object_change_variants).ReadToEnumerable<V3_GetInfoAboutVersionMode20OutputDto>());
        }

        /// <summary>
        /// Режим вывода - Пользователи, посты, подразделения у которых есть прямые права на объект
        /// </summary>
        /// <param name="typeName">Тип объекта</param>
        /// <param name="productName">Изделие</param>
        /// <param name="versionNumber">Версия</param>
        /// <param name="idVersion">
        /// Идентификатор версии объекта.
        /// Если не равно 0, то объект определяется по idVersion 
        /// (тогда параметры typeName, productName, versionNumber будут проигнорированы)
        /// </param>
        /// <returns></returns>
        [MapToApiVersion("3.0")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode22OutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-version-mode-22")]
        public IActionResult V3_GetInfoAboutVersionMode22(string typeName, string productName, string versionNumber, int idVersion)
        {
            // Compare this with the role-rights action below. This one asks for rights granted on
            // the object itself; that one asks for rights that come through the object's type and
            // state.
            return Ok(_objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, (int)V3_GetInfoAboutVersionOutputModes.Users_and_posts_and_units_which_have_direct_rights_from_object).ReadToEnumerable<V3_GetInfoAboutVersionMode22OutputDto>());
        }

        /// <summary>
        /// Режим вывода - Пользователи, посты, подразделения у которых есть ролевые права на объект и тип объекта и состояние 
        /// </summary>
        /// <param name="typeName">Тип объекта</param>
        /// <param name="productName">Изделие</param>
        /// <param name="versionNumber">Версия</param>
        /// <param name="idVersion">
        /// Идентификатор версии объекта.
        /// Если не равно 0, то объект определяется по idVersion 
        /// (тогда параметры typeName, productName, versionNumber будут проигнорированы)
        /// </param>
        /// <returns></returns>
        [MapToApiVersion("3.0")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode23OutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-version-mode-23")]
        public IActionResult V3_GetInfoAboutVersionMode23(string typeName, string productName, string versionNumber, int idVersion)
        {
            // Each request queries the contract afresh. No result is cached between calls, so
            // changes to roles or state show up on the next request.
            return Ok(_objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, (int)V3_GetInfoAboutVersionOutputModes.Users_and_posts_and_units_which_have_role_rights_from_object_type_and_state)
                    .ReadToEnumerable<V3_GetInfoAboutVersionMode23OutputDto>());
        }
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V4_GetInfoAboutVersionMode25OutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-version-mode-25")]
        public IActionResult V4_GetInfoAboutVersionMode25(string typeName, string productName, string versionNumber, int idVersion)
        {
            // The only mode action in the class that takes its code from
            // V4_GetInfoAboutVersionOutputModes instead of the V3 enum. It is exposed only for 4.0
            // and 5.0.
            return Ok(_objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, (int)V4_GetInfoAboutVersionOutputModes.Users_and_posts_and_units_which_have_rights_on_access_to_object).ReadToEnumerable<V4_GetInfoAboutVersionMode25OutputDto>());
        }


        /// <summary>
        /// Получение информации по одному или нескольким объектам
        /// Comma separated, в качестве разделителя используется запятая
        /// Выдает по строке на каждый объект
        /// </summary>
        /// <param name="objectList">Список идентификаторов объектов - строка</param>
        /// <param name="parameters">Пока не используется</param>
        [MapToApiVersion("3.0")]
        [HttpGet("get-prop-objects")]
        public IEnumerable<V3_GetPropObjectsOutputDto> V3_GetPropObjects(string objectList, int parameters)
        {
            // objectList is passed through untouched, so the client's string must already be
            // comma-separated. parameters is forwarded as given.
            return _objectInfoSystem.GetPropObjects(objectList, parameters).ReadToEnumerable<V3_GetPropObjectsOutputDto>();
        }

        /// <summary>
        /// 3.0 GET variant. The ids string and the parameter go to GetPropObjects2 unchanged and
        /// are mapped to the GET-specific DTO.
        /// </summary>
        [MapToApiVersion("3.0")]
        [HttpGet("get-prop-objects-2")]
        public IEnumerable<V3_GET_GetPropObjects2OutputDto> V3_GetPropObjects2(string ids, int parameter)
        {
            return _objectInfoSystem.GetPropObjects2(ids, parameter).ReadToEnumerable<V3_GET_GetPropObjects2OutputDto>();
        }

        /// <summary>
        /// POST variant that takes the ids as a collection and builds the comma-separated string
        /// itself, always sending parameter 0. For example, Ids [4, 9] becomes "4,9". Its rows map
        /// to a POST-specific DTO that is separate from the GET one.
        /// </summary>
        [HttpPost("get-prop-objects-2")]
        public IEnumerable<V3_POST_GetPropObjects2OutputDto> V3_PropObjects2(PropObjects2InputDto item)
        {
            string ids = String.Join(',', item.Ids);
            return _objectInfoSystem.GetPropObjects2(ids, 0).ReadToEnumerable<V3_POST_GetPropObjects2OutputDto>();
        }

        /// <summary>
        /// Получение информации о версии объекта по глобальному идентификатору
        /// </summary>
        /// <param name="guid">Глобальный идентификатор</param>
        [ProducesResponseType<GetInfoAboutVersionByGuidOutputDto>(StatusCodes.Status200OK)] // Успешный ответ
        [ProducesResponseType<string>(StatusCodes.Status404NotFound)] // ВОзвращается если объект не найден
        [HttpGet("get-info-about-version-by-guid")]
        public ActionResult<GetInfoAboutVersionByGuidOutputDto> GetInfoAboutVersionByGuid(Guid guid)
        {
            // The single guid is wrapped in a one-element array so that the batch contract method
            // can serve both guid endpoints. Guid.ToString() produces the hyphenated 36-character
            // form. Only the first mapped row is kept.
            var result = _objectInfoSystem.GetInfoAboutVersionByGuid(new[] { guid.ToString() })
                .ReadToEnumerable<GetInfoAboutVersionByGuidOutputDto>().FirstOrDefault();

            // No row means no object with that guid, so the action answers 404 with a message that
            // includes the guid.
            if (result == null)
            {
                return NotFound($"Объект с уникальным глобальным идентификатором \"{guid}\" не существует");
            }
            return Ok(result);
        }

        /// <summary>
        /// Получение информации о версии объекта по нескольким глобальным идентификаторам
        /// </summary>
        /// <param name="guids">Список идентификаторов объектов</param>
        [HttpPost("get-info-about-version-by-guids")]
        public ActionResult<IEnumerable<GetInfoAboutVersionByGuidOutputDto>> GetInfoAboutVersionByGuids(Guid[] guids)
        {
            // Converts each Guid to text the same way as the single lookup. Unknown guids produce
            // no row, so the response may be shorter than the request. This action never answers
            // 404.
            var guidNames = guids.Select(x => x.ToString()).ToArray();
            var result = _objectInfoSystem.GetInfoAboutVersionByGuid(guidNames).ReadToEnumerable<GetInfoAboutVersionByGuidOutputDto>().ToList();
            return Ok(result);
        }

        /// <summary>
        /// Получение информации о связи
        /// </summary>
        /// <param name="linkIds">Список идентификаторов связей</param>
        /// <param name="mode">
        /// Режимы вывода:
        /// - 1 - Общая информация о связи (между объектами)
        /// - 2 - Объекты, ассоциированные со связью
        /// </param>
        /// <returns></returns>
        [MapToApiVersion("3.0")]
        [HttpGet("get-info-about-links-by-ids")]
        public IActionResult GetInfoAboutLinkByIds([FromQuery] int[] linkIds, GetInfoAboutLinkByIdsOutputModes mode)
        {
            // 3.0 dispatcher for the multi-link queries. Modes that match neither case answer 400
            // with their number.
            switch (mode)
            {
                case GetInfoAboutLinkByIdsOutputModes.Common_info_about_link_between_objects: return GetInfoAboutLinksByIdsMode1(linkIds);
                case GetInfoAboutLinkByIdsOutputModes.Objects_associated_link: return GetInfoAboutLinksByIdsMode2(linkIds);
                default: return BadRequest($"Режим вывода с номером \"{(int)mode}\" не существует");
            }
        }
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-info-about-links-by-ids")]
        public IActionResult GetInfoAboutLinkByIds_V4([FromQuery] int[] linkIds, GetInfoAboutLinkByIdsOutputModes_V4 mode)
        {
            // The 4.0/5.0 dispatcher binds its own _V4 enum. The actions it calls, however, send
            // codes taken from GetInfoAboutLinkOutputModes to the contract.
            switch (mode)
            {
                case GetInfoAboutLinkByIdsOutputModes_V4.Common_info_about_link_between_objects: return GetInfoAboutLinksByIdsMode1_V4(linkIds);
                case GetInfoAboutLinkByIdsOutputModes_V4.Objects_associated_link: return GetInfoAboutLinksByIdsMode2_V4(linkIds);
                default: return BadRequest($"Режим вывода с номером \"{(int)mode}\" не существует");
            }
        }

        /// <summary>
        /// Режим вывода - Общая информация о связи (между объектами)
        /// </summary>
        /// <param name="linkIds">Список идентификаторов связей</param>
        /// <returns></returns>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutLinkMode1OutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-links-by-ids-mode-1")]
        public IActionResult GetInfoAboutLinksByIdsMode1([FromQuery] int[] linkIds)
        {
            // Sends the integer from GetInfoAboutLinkByIdsOutputModes together with all the ids in
            // one call. The rows reuse the single-link mode-1 DTO of 3.0.
            return Ok(_objectInfoSystem.GetInfoAboutLinks(linkIds, (int)GetInfoAboutLinkByIdsOutputModes.Common_info_about_link_between_objects).ReadToEnumerable<V3_GetInfoAboutLinkMode1OutputDto>());
        }
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetInfoAboutLinkMode1OutputDto_V4>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-links-by-ids-mode-1")]
        public IActionResult GetInfoAboutLinksByIdsMode1_V4([FromQuery] int[] linkIds)
        {
            // The mode code comes from the single-link enum, not from
            // GetInfoAboutLinkByIdsOutputModes_V4, so the backend receives that enum member's
            // integer. ToList materializes the rows inside the action before Ok.
            var result = _objectInfoSystem.GetInfoAboutLinks(linkIds, (int)GetInfoAboutLinkOutputModes.Common_info_about_link_between_objects).ReadToEnumerable<GetInfoAboutLinkMode1OutputDto_V4>().ToList();
            return Ok(result);
        }

        /// <summary>
        /// Режим вывода - Объекты, ассоциированные со связью
        /// </summary>
        /// <param name="linkIds">Список идентификаторов связей</param>
        /// <returns></returns>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutLinkMode2OutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-links-by-ids-mode-2")]
        public IActionResult GetInfoAboutLinksByIdsMode2([FromQuery] int[] linkIds)
        {
            // Objects attached to the listed links, fetched in one contract call and mapped to the
            // 3.0 mode-2 DTO.
            return Ok(_objectInfoSystem.GetInfoAboutLinks(linkIds, (int)GetInfoAboutLinkByIdsOutputModes.Objects_associated_link).ReadToEnumerable<V3_GetInfoAboutLinkMode2OutputDto>());
        }
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetInfoAboutLinkMode2OutputDto_V4>), StatusCodes.Status200OK)]
        [HttpGet("get-info-about-links-by-ids-mode-2")]
        public IActionResult GetInfoAboutLinksByIdsMode2_V4([FromQuery] int[] linkIds)
        {
            // 4.0/5.0 twin of the mode-2 action. It also uses the single-link enum for the code
            // and materializes the rows with ToList.
            var result = _objectInfoSystem.GetInfoAboutLinks(linkIds, (int)GetInfoAboutLinkOutputModes.Objects_associated_link).ReadToEnumerable<GetInfoAboutLinkMode2OutputDto_V4>().ToList();
            return Ok(result);
        }


        /// <summary>
        /// Получение "быстрой" структуры изделия
        /// </summary>
        /// <param name="idVersion">Идентификатор версии объекта</param>
        /// <param name="linkType">Строка с разделенками идентификаторов типов связей</param>
        /// <param name="inverse">Вывод обратной связи</param>
        [MapToApiVersion("3.0")]
        [HttpGet("get-linked-fast-2")]
        public ActionResult<IEnumerable<V3_GetLinkedFast2OutputDto>> V3_GetLinkedFast2(int idVersion, string linkType, bool inverse)
        {
            // linkType is a delimited string forwarded as-is, and inverse requests the reverse
            // direction of the links. The mapped rows go straight into Ok.
            var result = _objectInfoSystem.GetLinkedFast2(idVersion, linkType, inverse).ReadToEnumerable<V3_GetLinkedFast2OutputDto>();

            return Ok(result);
        }

        /// <summary>
        /// Получить изменения значения атрибута, поддерживающего отмену версий
        /// </summary>
        [HttpPost("get-original-attributes")]
        public IEnumerable<V3_GetOriginalAttributesOutputDto> V3_OriginalAttributes(OriginalAttributesInputDto item)
        {
            // Both id collections are flattened to comma-separated strings. For example, ObjectIds
            // [1, 2] and AttributeIds [30] become "1,2" and "30". The filter mode enum is cast to
            // its integer before the contract call.
            var objectIds = String.Join(',', item.ObjectIds);
            var attributeIds = String.Join(',', item.AttributeIds);

            return _objectInfoSystem.GetOriginalAttributes(objectIds, attributeIds, (int)item.AttributeFilterMode).ReadToEnumerable<V3_GetOriginalAttributesOutputDto>();
        }

        /// <summary>
        /// Получить список версий объекта для заданного изделия по идентификатору объекта
        /// </summary>
        [TestCoverage("3.0")]
        [HttpGet("by-main/{id:int}")]
        public ActionResult<IEnumerable<GetVersionListByMainIdOutputDto>> GetVersionListByMainId(int id)
        {
            // The int constraint in the route means a non-numeric id does not match this action at
            // all. A matched id goes straight to the contract, and the rows are materialized.
            var result = _objectInfoSystem.GetVersionListByMainId(id).ReadToEnumerable<GetVersionListByMainIdOutputDto>().ToList();
            return Ok(result);
        }

        /// <summary>
        /// Получение информации о связанных объектах уровня 2
        /// </summary>
        [MapToApiVersion("3.0")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-all-linked-objects")]
        public IEnumerable<V3_GetAllLinkedObjectsOutputDto> V3_GetAllLinkedObjects(string ids, int parameters)
        {
            // ids and parameters pass through unchanged, and the rows are materialized with ToList
            // before being returned.
            return _objectInfoSystem.GetAllLinkedObjects(ids, parameters).ReadToEnumerable<V3_GetAllLinkedObjectsOutputDto>().ToList();
        }

        /// <summary>
        /// Получение полной структуры дерева
        /// </summary>
        [MapToApiVersion("3.0")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-full-tree")]
        public IEnumerable<V3_GetFullTreeOutputDto> V3_GetFullTree(string ids, int parameters)
        {
            // Same pass-through shape as the linked-objects action above, but against GetFullTree.
            return _objectInfoSystem.GetFullTree(ids, parameters).ReadToEnumerable<V3_GetFullTreeOutputDto>().ToList();
        }


        /// <summary>
        /// Получение текстового представления атрибута объекта
        /// </summary>
        [TestCoverage("3.0")]
        [ProducesResponseType<AttributeTextPlainValueDto>(StatusCodes.Status200OK)]
        [ProducesResponseType<string>(StatusCodes.Status400BadRequest)]
        [ProducesResponseType<string>(StatusCodes.Status404NotFound)]
        [HttpGet("objects/{objectId:int}/attributes/{attributeName}/text-plain-value")]
        public ActionResult<AttributeTextPlainValueDto> GetObjectAttributeTextPlainValue(int objectId, [FromRoute] string attributeName)
        {
            // The facade returns a result together with the HTTP status to use on failure. On
            // failure, that status (for example 400 or 404, as declared above) and the error text
            // become the response. On success, the value is returned with 200.
            var (result, statusCode) = _textAttributeInfoFacade.GetObjectTextAttributeInfo(objectId, attributeName);
            return result.IsFailure ? StatusCode(statusCode, result.Error) : Ok(result.Value);
        }
        /// <summary>
        /// Получение списка значений текстовых представлений атрибутов объекта
        /// </summary>
        [TestCoverage("3.0")]
        [HttpPost("objects/by-ids/attributes/by-names/text-plain-values")]
        public ActionResult<IEnumerable<GetObjectsAttributesTextPlainValuesOutputDto>> GetObjectsAttributesTextPlainValues(List<GetObjectsAttributesTextPlainValuesInputDto> items)
        {
            // Produces one output row per object-attribute pair. A failing pair is recorded in its
            // row instead of failing the request, so this action always answers 200.
            var result = new List<GetObjectsAttributesTextPlainValuesOutputDto>();

            // Example: [{ObjectId 10, names [A, B]}, {ObjectId 11, names null}] yields two rows,
            // both with ObjectId 10. The null list is replaced by an empty one, so object 11
            // contributes nothing.
            foreach (var item in items)
            {
                foreach (var attributesName in item.AttributesNames ?? new())
                {
                    // The facade's status code is discarded because each row carries its own
                    // success flag and error text.
                    var (valueResult, _) = _textAttributeInfoFacade.GetObjectTextAttributeInfo(item.ObjectId, attributesName);
                    // ErrorMessage is filled only on failure and AttributeInfo only on success, so
                    // a row holds at most one of them.
                    result.Add(new GetObjectsAttributesTextPlainValuesOutputDto
                    {
                        ObjectId = item.ObjectId,
                        IsSuccess = valueResult.IsSuccess,
                        ErrorMessage = valueResult.IsFailure ? valueResult.Error : null,
                        AttributeInfo = valueResult.IsSuccess ? valueResult.Value : null,
                    });
                }
            }

            return Ok(result);
        }

        /// <summary>
        /// Получение текстового представления атрибута связи
        /// </summary>
        [TestCoverage("3.0")]
        [ProducesResponseType<AttributeTextPlainValueDto>(StatusCodes.Status200OK)]
        [ProducesResponseType<string>(StatusCodes.Status400BadRequest)]
        [ProducesResponseType<string>(StatusCodes.Status404NotFound)]
        [HttpGet("links/{linkId:int}/attributes/{attributeName}/text-plain-value")]
        public ActionResult<AttributeTextPlainValueDto> GetLinkAttributeTextPlainValue(int linkId, [FromRoute] string attributeName)
        {
            // Link counterpart of the object text action. It calls GetLinkTextAttributeInfo and
            // maps failure status and error the same way.
            var (result, statusCode) = _textAttributeInfoFacade.GetLinkTextAttributeInfo(linkId, attributeName);
            return result.IsFailure ? StatusCode(statusCode, result.Error) : Ok(result.Value);
        }
        /// <summary>
        /// Получение списка значений текстовых представлений атрибутов связей
        /// </summary>
        [TestCoverage("3.0")]
        [HttpPost("links/by-ids/attributes/by-names/text-plain-values")]
        public ActionResult<IEnumerable<GetLinksAttributesTextPlainValuesOutputDto>> GetLinksAttributesTextPlainValues(List<GetLinksAttributesTextPlainValuesInputDto> items)
        {
            // Uses the same one-row-per-pair batching as the object version, keyed by LinkId. This
            // action also always answers 200.
            var result = new List<GetLinksAttributesTextPlainValuesOutputDto>();

            foreach (var item in items)
            {
                // A null attribute list is treated as empty, so that link adds no rows. The status
                // code from the facade is ignored here as well.
                foreach (var attributesName in item.AttributesNames ?? new())
                {
                    var (valueResult, _) = _textAttributeInfoFacade.GetLinkTextAttributeInfo(item.LinkId, attributesName);
                    result.Add(new GetLinksAttributesTextPlainValuesOutputDto
                    {
                        LinkId = item.LinkId,
                        IsSuccess = valueResult.IsSuccess,
                        ErrorMessage = valueResult.IsFailure ? valueResult.Error : null,
                        AttributeInfo = valueResult.IsSuccess ? valueResult.Value : null,
                    });
                }
            }

            return Ok(result);
        }

        /// <summary>
        /// Получение прав удаления версий объекта
        /// </summary>
        [MapToApiVersion("5.0")]
        [MapToApiVersion("4.0")]
        [ProducesResponseType<V4_GetRightsToDeleteVersionsOutputDto>(StatusCodes.Status200OK)]
        [HttpGet("rights-to-delete-versions")]
        public ActionResult<V4_GetRightsToDeleteVersionsOutputDto> V4_GetRightsToDeleteVersions([FromQuery] int[] versionIds)
        {
            // versionIds are bound from repeated query keys and sent to the contract in one call.
            // The mapped rows are returned without ToList.
            var result = _objectInfoSystem.GetRightsToDeleteVersions(versionIds).ReadToEnumerable<V4_GetRightsToDeleteVersionsOutputDto>();

            return Ok(result);
        }

        /// <summary>
        /// Получение входа связи изделия в главный вход связи
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetLinkEntriesOutputDto>), StatusCodes.Status200OK)]
        [HttpGet("links-entries")]
        public ActionResult<IEnumerable<GetLinkEntriesOutputDto>> GetLinkEntries([FromQuery] int[] linkIds)
        {
            // The GET form takes link ids from the query string. The POST form below reads them
            // from the body and calls the same contract method.
            var result = _objectInfoSystem.GetLinksEntries(linkIds).ReadToEnumerable<GetLinkEntriesOutputDto>().ToList();
            return Ok(result);
        }

        /// <summary>
        /// Получение входа связи для главного входа связи
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetLinkEntriesOutputDto>), StatusCodes.Status200OK)]
        [HttpPost("links-entries")]
        public ActionResult<IEnumerable<GetLinkEntriesOutputDto>> GetLinkEntries(GetLinkEntriesInputDto item)
        {
            // Body-based variant that keeps long id lists out of the URL. The result is identical
            // to the GET form for the same ids.
            var result = _objectInfoSystem.GetLinksEntries(item.LinkIds).ReadToEnumerable<GetLinkEntriesOutputDto>().ToList();
            return Ok(result);
        }

        /// <summary>
        /// Получить значения атрибутов входа связи
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetLinkEntryAttributeValuesOutputDto>), StatusCodes.Status200OK)]
        [HttpGet("links-entries/attribute-values")]
        public ActionResult<IEnumerable<GetLinkEntryAttributeValuesOutputDto>> GetLinkEntryAttributeValues([FromQuery] int[] linkEntryIds)
        {
            // Attribute values for each link entry id in the query, fetched in one contract call
            // and materialized.
            var result = _objectInfoSystem.GetLinkEntriesAttributes(linkEntryIds).ReadToEnumerable<GetLinkEntryAttributeValuesOutputDto>().ToList();
            return Ok(result);
        }

        /// <summary>
        /// Получить входа ABS связи
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetAbsEntriesOutputDto>), StatusCodes.Status200OK)]
        [HttpGet("abs-entries")]
        public ActionResult<IEnumerable<GetAbsEntriesOutputDto>> GetAbsEntries([FromQuery] int[] absEntryIds)
        {
            // Rows are first read into the intermediate GetAbsEntriesDao type, and each one is
            // converted with ConvertToDto. The wire shape therefore depends on that conversion,
            // not directly on the backend's columns.
            var result = _objectInfoSystem
                .GetAbsEntriesBorrows(absEntryIds)
                .ReadToEnumerable<GetAbsEntriesDao>()
                .Select(item => { return item.ConvertToDto(); })
                .ToList();
            return Ok(result);
        }

        #region v4

        /// <summary>
        /// Получение атрибутов связи
        /// </summary>
        /// <param name="linkId">Идентификатор связи</param>
        [MapToApiVersion("4.0"), MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V4_GetLinkAttributesOutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-link-attributes")]
        public IEnumerable<V4_GetLinkAttributesOutputDto> GetLinkAttributes_V4(int linkId)
        {
            // Returns the mapped rows directly. No mode is involved, unlike the -2 variant below.
            return _objectInfoSystem.GetLinkAttributes(linkId).ReadToEnumerable<V4_GetLinkAttributesOutputDto>();
        }

        /// <summary>
        /// Получение атрибутов связи (2)
        /// mode - Режим вывода
        /// - 0 - Атрибуты связи (в том числе и системные)
        /// - 1 - Атрибуты связи без системных атрибутов
        /// </summary>
        /// <param name="linkId">Идентификатор связи</param>
        /// <param name="mode">Режим вывода</param>
        [MapToApiVersion("4.0"), MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V4_GetLinkAttributes2OutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status422UnprocessableEntity)]
        [HttpGet("get-link-attributes-2")]
        public ActionResult<IEnumerable<V4_GetLinkAttributes2OutputDto>> V4_GetLinkAttributes2(int linkId, GetLinkAttributes2OutputModes mode)
        {
            // The mode is checked before any backend call. A failing check answers 422 with the
            // validator's error text, whereas the dispatchers above answer 400.
            var modeCheck = EnumValidator.CheckEnum<GetLinkAttributes2OutputModes>(mode);
            if (modeCheck.IsFailure)
                return UnprocessableEntity(modeCheck.Error);

            // After the check passes, the mode is cast to int for the contract, and the rows are
            // materialized.
            var result = _objectInfoSystem
                .GetLinkAttributes2(linkId, (int)mode)
                .ReadToEnumerable<V4_GetLinkAttributes2OutputDto>()
                .ToList();
            return Ok(result);
        }

        /// <summary>
        /// Получение позиции версии в BO Location 
        /// </summary>
        /// <param name="versionId">Идентификатор версии</param>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetVersionBOLocationDto>), StatusCodes.Status200OK)]
        [HttpGet("get-version-bo-location")]
        public ActionResult<IEnumerable<GetVersionBOLocationDto>> GetVersionBOLocation([FromQuery] int versionId)
        {
            // Takes a single version id from the query string; the rows are materialized before
            // Ok.
            var result = _objectInfoSystem.GetVersionBOLocation(versionId).ReadToEnumerable<GetVersionBOLocationDto>().ToList();
            return Ok(result);
        }

        /// <summary>
        /// Получение списка рабочих проектов (вариантов)
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetProjectListExOutputDto_V4>), StatusCodes.Status200OK)]
        [HttpGet("get-project-list-ex")]
        public IEnumerable<GetProjectListExOutputDto_V4> GetProjectListEx_V4(bool withAttrs)
        {
            // withAttrs is forwarded to the contract. The same DTO is reused by get-tree and
            // get-linked-objects-ex when no object is identified.
            return _objectInfoSystem.GetProjectListEx(withAttrs).ReadToEnumerable<GetProjectListExOutputDto_V4>();
        }

        /// <summary>
        /// Получение информации по одному или нескольким объектам
        /// Comma separated, в качестве разделителя используется запятая
        /// Выдает по строке на каждый объект
        /// </summary>
        /// <param name="objectList">Список идентификаторов объектов - строка</param>
        /// <param name="parameters">Пока не используется</param>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V4_GetPropObjectsOutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-prop-objects")]
        public IEnumerable<V4_GetPropObjectsOutputDto> GetPropObjects_V4(string objectList, int parameters)
        {
            // 4.0/5.0 twin of the 3.0 get-prop-objects action; only the DTO differs.
            return _objectInfoSystem.GetPropObjects(objectList, parameters).ReadToEnumerable<V4_GetPropObjectsOutputDto>();
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V4_GET_GetPropObjects2OutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-prop-objects-2")]
        public IEnumerable<V4_GET_GetPropObjects2OutputDto> GetPropObjects2_V4(string ids, int parameter)
        {
            // 4.0/5.0 GET twin of get-prop-objects-2; the ids string and parameter are forwarded
            // unchanged.
            return _objectInfoSystem.GetPropObjects2(ids, parameter).ReadToEnumerable<V4_GET_GetPropObjects2OutputDto>();
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V4_POST_GetPropObjects2OutputDto>), StatusCodes.Status200OK)]
        [HttpPost("get-prop-objects-2")]
        public IEnumerable<V4_POST_GetPropObjects2OutputDto> PropObjects2_V4(PropObjects2InputDto item)
        {
            // As in the 3.0 POST action, the ids are joined with commas and the parameter is fixed
            // at 0.
            string ids = String.Join(',', item.Ids);
            return _objectInfoSystem.GetPropObjects2(ids, 0).ReadToEnumerable<V4_POST_GetPropObjects2OutputDto>();
        }

        /// <summary>
        /// Получение "быстрой" структуры изделия
        /// </summary>
        /// <param name="idVersion">Идентификатор версии объекта</param>
        /// <param name="linkType">Строка с разделенками идентификаторов типов связей</param>
        /// <param name="inverse">Вывод обратной связи</param>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetLinkedFast2OutputDto_V4>), StatusCodes.Status200OK)]
        [HttpGet("get-linked-fast-2")]
        public ActionResult<IEnumerable<GetLinkedFast2OutputDto_V4>> GetLinkedFast2_V4(int idVersion, string linkType, bool inverse)
        {
            // Same contract call as the 3.0 get-linked-fast-2, mapped to the V4 DTO.
            var result = _objectInfoSystem.GetLinkedFast2(idVersion, linkType, inverse).ReadToEnumerable<GetLinkedFast2OutputDto_V4>();

            return Ok(result);
        }

        /// <summary>
        /// Получение списка изделий для которых заданный объект является комплектующим
        /// </summary>
        /// <param name="objectsIds">Строка с разделенками идентификаторов объектов версий объектов</param>
        /// <param name="linksTypesIds">Строка с разделенками идентификаторов типов связей</param>
        /// <param name="inverse">Вывод обратной связи</param>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetLinkedObjectsForObjectsOutputDto_V4>), StatusCodes.Status200OK)]
        [HttpGet("get-linked-objects-for-objects")]
        public IEnumerable<GetLinkedObjectsForObjectsOutputDto_V4> GetLinkedObjectsForObjects_V4(string objectsIds, string linksTypesIds, bool inverse)
        {
            // Both id lists are delimited strings supplied by the client and forwarded unchanged
            // together with inverse.
            return _objectInfoSystem.GetLinkedObjectsForObjects(objectsIds, linksTypesIds, inverse).ReadToEnumerable<GetLinkedObjectsForObjectsOutputDto_V4>();
        }

        /// <summary>
        /// Получение списка изделий для которых заданный объект является комплектующим
        /// </summary>
        /// <param name="objectParams">Список параметров входных объектов</param>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetLinkedObjectsForObjectsOutputDto_V4>), StatusCodes.Status200OK)]
        [HttpPost("get-linked-objects-for-objects")]
        public IEnumerable<GetLinkedObjectsForObjectsOutputDto_V4> GetLinkedObjectsForObjects_V4([FromBody] GetLinkedObjectsForObjectsInputDto objectParams)
        {
            // Body form of the action above. The three DTO properties take the place of the query
            // values.
            return _objectInfoSystem.GetLinkedObjectsForObjects(objectParams.ObjectsIds, objectParams.LinksTypesIds, objectParams.Inverse)
                .ReadToEnumerable<GetLinkedObjectsForObjectsOutputDto_V4>();
        }

        /// <summary>
        /// Получение "быстрой" структуры изделия
        /// </summary>
        /// <param name="idVersion">Идентификатор версии объекта</param>
        /// <param name="linkType">Строка с разделенками идентификаторов типов связей</param>
        /// <param name="inverse">Вывод обратной связи</param>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetLinkedFastOutputDto_V4>), StatusCodes.Status200OK)]
        [HttpGet("get-linked-fast")]
        public IEnumerable<GetLinkedFastOutputDto_V4> GetLinkedFast_V4(int idVersion, string linkType, bool inverse)
        {
            // Calls GetLinkedFast, not GetLinkedFast2. linkType and inverse are forwarded as
            // given.
            return _objectInfoSystem.GetLinkedFast(idVersion, linkType, inverse).ReadToEnumerable<GetLinkedFastOutputDto_V4>();
        }

        /// <summary>
        /// Получить значения атрибутов типа изображение 
        /// mode:
        /// 0 - Загрузить
        /// 1 - Выгрузить
        /// 2 - Выгрузить и защитить
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V4_GetAttrImageValuesOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status422UnprocessableEntity)]
        [HttpGet("get-attr-image-values")]
        public ActionResult<IEnumerable<V4_GetAttrImageValuesOutputDto>> GetAttrImageValues_V4(GetAttrImageValuesOutputModes mode, string attributeName, [FromQuery] int[] ids)
        {
            // Checks the bound mode and answers 422 if the check fails, before any backend call is
            // made.
            var modeCheck = EnumValidator.CheckEnum(mode);
            if (modeCheck.IsFailure)
                return UnprocessableEntity(modeCheck.Error);

            // The mode enum is narrowed to short for the contract. The ids come from repeated
            // query keys.
            var result = _objectInfoSystem
                .GetAttrImageValues((short)mode, attributeName, ids)
                .ReadToEnumerable<V4_GetAttrImageValuesOutputDto>()
                .ToList();
            return Ok(result);
        }

        /// <summary>
        /// Получить значения атрибутов типа изображение
        /// mode:
        /// 0 - Загрузить
        /// 1 - Выгрузить
        /// 2 - Выгрузить и защитить
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<V4_GetAttrImageValuesOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status422UnprocessableEntity)]
        [HttpPost("get-attr-image-values")]
        public ActionResult<IEnumerable<V4_GetAttrImageValuesOutputDto>> GetAttrImageValues_V4(V4_GetAttrImageValuesInputDto item)
        {
            // The body variant checks item.Mode the same way and then passes the attribute name
            // and ids from the body.
            var modeCheck = EnumValidator.CheckEnum(item.Mode);
            if (modeCheck.IsFailure)
                return UnprocessableEntity(modeCheck.Error);

            var result = _objectInfoSystem
                .GetAttrImageValues((short)item.Mode, item.AttributeName, item.Ids)
                .ReadToEnumerable<V4_GetAttrImageValuesOutputDto>()
                .ToList();
            return Ok(result);
        }

        /// <summary>
        /// Список проектов изделия
        /// parameters: 0 - Версии, созданные владельцем, 1 - Все версии
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType<IEnumerable<GetProjectList2OutputDto_V4>>(StatusCodes.Status200OK)]
        [HttpGet("get-project-list-2")]
        public ActionResult<IEnumerable<GetProjectList2OutputDto_V4>> GetProjectList2_V4(int parameters)
        {
            // parameters is forwarded without any check. Its documented values are 0 and 1.
            var result = _objectInfoSystem.GetProjectList2(parameters).ReadToEnumerable<GetProjectList2OutputDto_V4>().ToList();
            return Ok(result);
        }

        /// <summary>
        /// Получение полной структуры дерева
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType<IEnumerable<GetTreeOutputDto_V4>>(StatusCodes.Status200OK)]
        [HttpGet("get-tree")]
        public ActionResult<IEnumerable<GetTreeOutputDto_V4>> GetTree_V4(string typeName, string product, string versionNumber, int versionId, [FromQuery] string[] linkType, bool boWithAttrs)
        {
            // Link type names are joined with the control character U+0001 instead of a comma. For
            // example, ["A", "B"] becomes "A\x01B" as one string.
            var ids = string.Join('\x01', linkType);
            IEnumerable<GetTreeOutputDto_V4> result;
            // When no object is identified (all three strings null or empty and versionId 0), the
            // contract's rows are read as GetProjectListExOutputDto_V4 and converted into tree
            // rows. Otherwise the rows are read as tree rows directly. Whitespace-only strings
            // count as identifying here because IsNullOrEmpty is used.
            if (string.IsNullOrEmpty(typeName) && string.IsNullOrEmpty(product) && string.IsNullOrEmpty(versionNumber) && versionId == 0)
            {
                result = _objectInfoSystem.GetTree(typeName, product, versionNumber, versionId, ids, boWithAttrs)
                    .ReadToEnumerable<GetProjectListExOutputDto_V4>().Select(x => x.ConvertToGetTreeOutputDto()).ToList();
            }
            else
            {
                result = _objectInfoSystem.GetTree(typeName, product, versionNumber, versionId, ids, boWithAttrs).ReadToEnumerable<GetTreeOutputDto_V4>().ToList();
            }
            return Ok(result);
        }

        /// <summary>
        /// Получение структуры дерева уровня 1
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType<IEnumerable<GetTree2OutputDto_V4>>(StatusCodes.Status200OK)]
        [HttpGet("get-tree-2")]
        public ActionResult<IEnumerable<GetTree2OutputDto_V4>> GetTree2_V4(int versionId, [FromQuery] string[] linkType, int parameters)
        {
            // Joins the link type names with U+0001, as get-tree does.
            var ids = string.Join('\x01', linkType);
            IEnumerable<GetTree2OutputDto_V4> result;
            // A versionId of 0 alone selects the project-list shape, which is converted with
            // ConvertToGetTree2OutputDto. Any other id reads tree-2 rows.
            if (versionId == 0)
            {
                result = _objectInfoSystem.GetTree2(versionId, ids, parameters)
                    .ReadToEnumerable<GetProjectList2OutputDto_V4>().Select(x => x.ConvertToGetTree2OutputDto()).ToList();
            }
            else
            {
                result = _objectInfoSystem.GetTree2(versionId, ids, parameters).ReadToEnumerable<GetTree2OutputDto_V4>().ToList();
            }
            return Ok(result);
        }

        /// <summary>
        /// Получение версий объекта, являющегося головным по связи или бесконечной связи
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType<IEnumerable<GetLObjsOutputDto_V4>>(StatusCodes.Status200OK)]
        [HttpGet("get-l-objs")]
        public ActionResult<IEnumerable<GetLObjsOutputDto_V4>> GetLObjs_V4(int versionId, bool inverse)
        {
            // inverse switches the link direction requested from the contract. The rows are
            // materialized before Ok.
            var result = _objectInfoSystem.GetLObjs(versionId, inverse).ReadToEnumerable<GetLObjsOutputDto_V4>().ToList();
            return Ok(result);
        }

        /// <summary>
        /// Получение связанных объектов уровня 2
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-linked-objects-2")]
        public IActionResult GetLinkedObjects2_V4(int versionId, string linkTypeName, bool inverse, bool fullLink, bool groupByProduct)
        {
            // The flags decide the row shape. versionId 0 gives project-list rows. Otherwise,
            // fullLink false gives mode 1, fullLink with groupByProduct gives mode 2, and fullLink
            // alone gives mode 3. For example, versionId 5 with fullLink true and groupByProduct
            // false ends at mode 3. The return type is IActionResult because the shapes differ.
            if (versionId == 0)
            {
                var noVersionIdResult = _objectInfoSystem.GetLinkedObjects2(versionId, linkTypeName, inverse, fullLink, groupByProduct)
                    .ReadToEnumerable<GetProjectList2OutputDto_V4>();
                return Ok(noVersionIdResult);
            }

            // groupByProduct does not affect the mode-1 shape, though the contract still receives
            // it.
            if (!fullLink)
            {
                var mode1Result = _objectInfoSystem.GetLinkedObjects2(versionId, linkTypeName, inverse, fullLink, groupByProduct)
                    .ReadToEnumerable<GetLinkedObjects2Mode1OutputDto_V4>();
                return Ok(mode1Result);
            }

            if (groupByProduct)
            {
                var mode2Result = _objectInfoSystem.GetLinkedObjects2(versionId, linkTypeName, inverse, fullLink, groupByProduct)
                    .ReadToEnumerable<GetLinkedObjects2Mode2OutputDto_V4>();
                return Ok(mode2Result);
            }

            // Reached only with a non-zero versionId, fullLink true and groupByProduct false.
            var mode3Result = _objectInfoSystem.GetLinkedObjects2(versionId, linkTypeName, inverse, fullLink, groupByProduct)
                .ReadToEnumerable<GetLinkedObjects2Mode3OutputDto_V4>();
            return Ok(mode3Result);
        }

        /// <summary>
        /// Получение связанных объектов уровня 2 (тип вывода 1)
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-linked-objects-2-mode-1")]
        public IEnumerable<GetLinkedObjects2Mode1OutputDto_V4> GetLinkedObjects2Mode1_V4(int versionId, string linkTypeName, bool inverse)
        {
            // Fixes fullLink and groupByProduct to false, which gives the same shape as the
            // combined action's first non-zero branch.
            return _objectInfoSystem.GetLinkedObjects2(versionId, linkTypeName, inverse, false, false)
                .ReadToEnumerable<GetLinkedObjects2Mode1OutputDto_V4>().ToList();
        }

        /// <summary>
        /// Получение связанных объектов уровня 2 (тип вывода 2)
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType<IEnumerable<GetLinkedObjects2Mode2OutputDto_V4>>(StatusCodes.Status200OK)]
        [HttpGet("get-linked-objects-2-mode-2")]
        public IEnumerable<GetLinkedObjects2Mode2OutputDto_V4> GetLinkedObjects2Mode2_V4(int versionId, string linkTypeName, bool inverse)
        {
            // Fixes both flags to true, which is the combined action's mode-2 case.
            return _objectInfoSystem.GetLinkedObjects2(versionId, linkTypeName, inverse, true, true)
                .ReadToEnumerable<GetLinkedObjects2Mode2OutputDto_V4>().ToList();
        }

        /// <summary>
        /// Получение связанных объектов уровня 2 (тип вывода 3)
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType<IEnumerable<GetLinkedObjects2Mode3OutputDto_V4>>(StatusCodes.Status200OK)]
        [HttpGet("get-linked-objects-2-mode-3")]
        public IEnumerable<GetLinkedObjects2Mode3OutputDto_V4> GetLinkedObjects2Mode3_V4(int versionId, string linkTypeName, bool inverse)
        {
            // fullLink true with groupByProduct false, the combined action's final case. Unlike
            // modes 1 and 2, the rows are not materialized with ToList.
            return _objectInfoSystem.GetLinkedObjects2(versionId, linkTypeName, inverse, true, false)
                .ReadToEnumerable<GetLinkedObjects2Mode3OutputDto_V4>();
        }

        /// <summary>
        /// Получение информации о связи 
        /// Возвращает все связи объекта со входом главной связи 
        /// Для ABS изделий на данный момент есть только тест
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType<IEnumerable<GetLinksOutputDto_V4>>(StatusCodes.Status200OK)]
        [HttpGet("get-links")]
        public IEnumerable<GetLinksOutputDto_V4> GetLinks_V4(int firstVersionId, int secoundVersionId)
        {
            // The parameters bind to the query keys firstVersionId and secoundVersionId exactly as
            // spelled.
            return _objectInfoSystem.GetLinks(firstVersionId, secoundVersionId).ReadToEnumerable<GetLinksOutputDto_V4>();
        }

        /// <summary>
        /// Получение связанных объектов для изделия
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseTypeAttribute<IEnumerable<GetLinkedObjectsExOutputDto_V4>>(StatusCodes.Status200OK)]
        [HttpGet("get-linked-objects-ex")]
        public ActionResult<IEnumerable<GetLinkedObjectsExOutputDto_V4>> GetLinkedObjectsEx_V4(string typeName, string product, string versionNumber, int versionId,
            string linkTypeName, bool inverse, bool fullLink, bool groupByProduct)
        {
            // Makes one contract call. The result is read below in whichever shape the arguments
            // imply, mirroring the branches of get-linked-objects-2.
            var result = _objectInfoSystem.GetLinkedObjectsEx(typeName, product, versionNumber, versionId, linkTypeName, inverse, fullLink, groupByProduct);

            List<GetLinkedObjectsExOutputDto_V4> GetLinkedObjectsExOutput;

            // Uses IsNullOrWhiteSpace, so whitespace-only strings with versionId 0 still count as
            // no object here, whereas get-tree uses IsNullOrEmpty.
            if (string.IsNullOrWhiteSpace(typeName) &&
                string.IsNullOrWhiteSpace(product) &&
                string.IsNullOrWhiteSpace(versionNumber) &&
                versionId == 0)
            {
                // Project-list rows carry no link data, so link id, type order, link order,
                // assembly and the unit and measure guids are null, and quantities and usage are
                // 0. IsDocument and the lock flag are copied as given.
                GetLinkedObjectsExOutput = result.ReadToEnumerable<GetProjectListExOutputDto_V4>()
                    .Select(
                        x => new GetLinkedObjectsExOutputDto_V4
                        {
                            LinkId = null,
                            VersionId = x.IdVersion,
                            TypeOrder = null,
                            TypeName = x.Type,
                            IsDocument = x.Document,
                            StateName = x.State,
                            Product = x.Product,
                            Version = x.Version,
                            Assembly = null,
                            MinQuantity = 0,
                            MaxQuantity = 0,
                            UnitGuid = null,
                            MeasureGuid = null,
                            Usage = 0,
                            AccessLevel = x.AccessLevel,
                            Label = x.Label,
                            LabelName = x.LabelName,
                            LockedVariant = x.Locked,
                            LinkOrder = null
                        })
                    .ToList();
            }
            else if (fullLink)
            {
                // With fullLink, the result is read as GetLinkedThrough1Dao when grouped by
                // product; this is the only branch that fills Assembly. Without grouping it is
                // read as GetLinkedThroughDao. Both convert the bool IsDocument to 1 or 0 and copy
                // UsageVersionId into Usage.
                if (groupByProduct)
                {
                    GetLinkedObjectsExOutput = result.ReadToEnumerable<GetLinkedThrough1Dao>()
                    .Select(
                        x => new GetLinkedObjectsExOutputDto_V4
                        {
                            LinkId = null,
                            VersionId = x.VersionId,
                            TypeOrder = null,
                            TypeName = x.TypeName,
                            IsDocument = x.IsDocument ? 1 : 0,
                            StateName = x.StateName,
                            Product = x.ProductName,
                            Version = x.Version,
                            Assembly = x.Assembly,
                            MinQuantity = x.MinQuantity,
                            MaxQuantity = x.MaxQuantity,
                            UnitGuid = null,
                            MeasureGuid = x.MeasureGuid,
                            Usage = x.UsageVersionId,
                            AccessLevel = x.AccessLevel,
                            Label = x.Label,
                            LabelName = x.LabelName,
                            LockedVariant = x.Locked,
                            LinkOrder = null
                        })
                    .ToList();
                }
                else
                {
                    // Same mapping as the grouped case, except that Assembly stays null.
                    GetLinkedObjectsExOutput = result.ReadToEnumerable<GetLinkedThroughDao>()
                    .Select(
                        x => new GetLinkedObjectsExOutputDto_V4
                        {
                            LinkId = null,
                            VersionId = x.VersionId,
                            TypeOrder = null,
                            TypeName = x.TypeName,
                            IsDocument = x.IsDocument ? 1 : 0,
                            StateName = x.StateName,
                            Product = x.ProductName,
                            Version = x.Version,
                            Assembly = null,
                            MinQuantity = x.MinQuantity,
                            MaxQuantity = x.MaxQuantity,
                            UnitGuid = null,
                            MeasureGuid = x.MeasureGuid,
                            Usage = x.UsageVersionId,
                            AccessLevel = x.AccessLevel,
                            Label = x.Label,
                            LabelName = x.LabelName,
                            LockedVariant = x.Locked,
                            LinkOrder = null
                        })
                    .ToList();
                }
            }
            else
            {
                // Without fullLink the rows describe direct links. This is the only branch that
                // fills LinkId, TypeOrder, UnitGuid and LinkOrder; MeasureGuid stays null and
                // Usage is 0.
                GetLinkedObjectsExOutput = result.ReadToEnumerable<GetLinkedObjectsDao>()
                .Select(
                    x => new GetLinkedObjectsExOutputDto_V4
                    {
                        LinkId = x.IdLink,
                        VersionId = x.VersionId,
                        TypeOrder = x.TypeOrder,
                        TypeName = x.TypeName,
                        IsDocument = x.IsDocument ? 1 : 0,
                        StateName = x.StateName,
                        Product = x.ProductName,
                        Version = x.Version,
                        Assembly = null,
                        MinQuantity = x.MinQuantity,
                        MaxQuantity = x.MaxQuantity,
                        UnitGuid = x.IdUnit,
                        MeasureGuid = null,
                        Usage = 0,
                        AccessLevel = x.AccessLevel,
                        Label = x.Label,
                        LabelName = x.LabelName,
                        LockedVariant = x.Locked,
                        LinkOrder = x.LinkOrder
                    })
                .ToList();
            }

            // Every branch builds a list of the same DTO, so clients see one schema whatever the
            // flags.
            return Ok(GetLinkedObjectsExOutput);
        }

        #region Абсолютное позиционирование

        /// <summary>
        /// Получение позиции ABS для объекта
        /// </summary>
        /// <param name="linkEntryIds"></param>
        /// <returns>
        /// 1) - "Абсолютное позиционирование запрещено, не поддерживается типом связи"
        /// 2) - "Вход связи не передан"
        /// 3) - "Введённое значение не является целым числом"
        /// 4) - "Позиция ABS для объекта не задана:" + absEntry  (absEntry = linkEntryId)
        /// 5) - - "Задан неверный формат позиции ABS для объекта"
        /// 6) - "Для объекта -> Позиция ABS не менялась"
        ///  1; 2; 3; 4; 5; 6
        /// </returns>
        [MapToApiVersion("5.0")]
        [HttpGet("abs-entries/by-links-entries/placement")]
        [ProducesResponseType<string>(StatusCodes.Status200OK)]
        public ActionResult<string> GetAbsEntryPlacement([FromQuery] int[] linkEntryIds)
        {
            // ToArray copies the bound array before the call. The contract returns a single
            // string, which is passed back as-is with 200.
            var result = _objectInfoSystem.GetAbsEntryPlacement(linkEntryIds.ToArray());
            return Ok(result);
        }

        #endregion Абсолютное позиционирование >>>

        /// <summary>
        /// Returns whatever GetClassificationProperties_WebApi produces for the location, with no
        /// ReadToEnumerable mapping. Only 5.0 exposes this action.
        /// </summary>
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(GetClassificationPropertiesOutputDto), StatusCodes.Status200OK)]
        [HttpGet("get-classification-properties")]
        public ActionResult<GetClassificationPropertiesOutputDto> GetClassificationProperties(string location)
        {
            var result = _objectInfoSystem.GetClassificationProperties_WebApi(location);
            return Ok(result);
        }

        /// <summary>
        /// Takes no input, and the contract's result is returned directly; only 5.0 exposes it.
        /// </summary>
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetAllPolynomPropertiesOutputDto>), StatusCodes.Status200OK)]
        [HttpGet("get-all-polynom-properties")]
        public ActionResult<IEnumerable<GetAllPolynomPropertiesOutputDto>> GetAllPolynomProperties()
        {
            var result = _objectInfoSystem.GetAllPolynomProperties_WebApi();
            return Ok(result);
        }
        #endregion v4
        #endregion Методы
    }
}
