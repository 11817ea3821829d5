/*
 * Serves HTTP endpoints, routed under API version 5.0, that list, filter, read, create, patch,
 * enable or disable, and delete auto-operation descriptions, and replace their variables. Reads
 * and checks go through the descriptions repository, writes and the typical-process query go
 * through IAutoOperationContract, and the script facade is used only to confirm that a given
 * HandlerId refers to an existing server script. Each write action validates the request body
 * before any repository or script lookup. After writing, it reads the description back from the
 * repository, so the response shows the stored state. Create and update share the same rule: a
 * description must keep a server script id or script text.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Controllers.AutoOperations.Models;
using Welletec.Plm.AppServer.WebApi.Controllers.AutoOperations.Validators;
using Welletec.Plm.AppServer.WebApi.Controllers.GlobalScriptService;
using Welletec.Plm.AppServer.WebApi.Controllers.RouteItems;
using Welletec.Plm.AppServer.WebApi.DTO.AutoOperations;
using Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.WebApi.Controllers.AutoOperations
{
    /// <summary>
    /// The version segment of the route is filled from ApiVersion, so only requests for version 5.0
    /// reach these actions.
    /// </summary>
    [Tags("AutoOperations")]
    [Route("api/v{version:apiVersion}/AutoOperations")]
    [ApiVersion("5.0")]
    public class AutoOperationsControllerV5 : ApiController
    {
        /// <summary>
        /// Target of every write (create, update, variables, availability, delete) and source of
        /// the typical-process rows.
        /// </summary>
        private readonly IAutoOperationContract _autoOperationContract;
        /// <summary>
        /// Used for reads, for existence checks that turn into 404, for name-and-type uniqueness
        /// checks, and to re-read a description after a write.
        /// </summary>
        private readonly AutoOperationDescriptionsRepository _autoOperationDescriptionsRepository;
        /// <summary>
        /// Only called with a HandlerId, to make sure that script exists before it is stored.
        /// </summary>
        private readonly GSSFacade _gssFacade;

        public AutoOperationsControllerV5(IAutoOperationContract autoOperationContract,
                                          AutoOperationDescriptionsRepository autoOperationDescriptionsRepository,
                                          GSSFacade gssFacade)
        {
            // Each dependency is required; a null one fails construction instead of failing later
            // inside an action.
            _autoOperationContract = autoOperationContract ?? throw new ArgumentNullException(nameof(autoOperationContract));
            _autoOperationDescriptionsRepository = autoOperationDescriptionsRepository ?? throw new ArgumentNullException(nameof(autoOperationDescriptionsRepository));
            _gssFacade = gssFacade ?? throw new ArgumentNullException(nameof(gssFacade));
        }

        /// <summary>
        /// Получить описания автооперации (условия перехода)
        /// </summary>
        /// <param name="mode">Выбор типа описаний: автооперация, "стартовая автооперация" или условие перехода</param>
        [ProducesResponseType(200, Type = typeof(IEnumerable<GetAutoOperationListOutputDto>))]
        [ProducesResponseType(422, Type = typeof(string))]
        [HttpGet("descriptions")]
        public IActionResult GetAutoOperationList(GetAutoOperationListModes mode = GetAutoOperationListModes.AutoOperation)
        {
            // A failed enum check returns 422 with the validator's message, and the repository is
            // not queried.
            var validateResult = EnumValidator.CheckEnum(mode);
            if (validateResult.IsFailure)
            {
                return UnprocessableEntity(validateResult.Error);
            }

            var descriptions = _autoOperationDescriptionsRepository.GetDescriptions(mode);
            return Ok(descriptions);
        }

        /// <summary>
        /// Получить описания автооперации (условия перехода, стартовые автооперации)
        /// по фильтру
        /// </summary>
        /// <remarks>
        /// Доступные фильтруемые поля: Id, Name, Type, IsAllowed, HandlerId, IsFinishing.
        /// Допустимые операции фильтра (OperationType): Equal, WithoutEqual, Contains, ContainsAsStringStart.
        /// Названия констант операций передаются в параметре typoе (без префикса OperationType).
        ///
        /// Пример запроса 
        /// POST /api/v5/AutoOperations/descriptions/filter?mode=AutoOperation
        ///     {
        ///       "key": "Name",
        ///       "type": "ContainsAsStringStart",
        ///       "value": "testName",
        ///       "join": "And",
        ///       "children": [
        ///         {
        ///           "join": "And",
        ///           "children": [
        ///             {
        ///               "key": "IsAllowed",
        ///               "type": "Equal",
        ///               "value": "true",
        ///               "join": "And"
        ///             }
        ///           ]
        ///         }
        ///       ]
        ///     }
        /// </remarks>
        /// <param name="filter">Объект фильтра</param>
        /// <param name="mode">Выбор типа описаний: автооперация или условие перехода</param>
        [ProducesResponseType(200, Type = typeof(IEnumerable<GetAutoOperationListOutputDto>))]
        [ProducesResponseType(422, Type = typeof(string))]
        [HttpPost("descriptions/filter")]
        public IActionResult GetAutoOperationListByFilter(QueryFilter filter, GetAutoOperationListModes mode = GetAutoOperationListModes.AutoOperation)
        {
            // Same mode guard as the plain list; the filter tree goes to the repository unchanged,
            // and the repository applies it.
            var validateResult = EnumValidator.CheckEnum(mode);
            if (validateResult.IsFailure)
            {
                return UnprocessableEntity(validateResult.Error);
            }

            var descriptions = _autoOperationDescriptionsRepository.GetDescriptionsByFilter(mode, filter);
            return Ok(descriptions);
        }

        /// <summary>
        /// Получить описание автооперации
        /// </summary>
        /// <param name="id">Id описания автооперации</param>
        [ProducesResponseType(200, Type = typeof(GetAutoOperationListOutputDto))]
        [ProducesResponseType(404, Type = typeof(string))]
        [HttpGet("descriptions/{id:int}")]
        public IActionResult GetAutoOperationListById(int id)
        {
            // A failed lookup becomes 404 carrying the repository's error text; on success the
            // found DTO is returned as is.
            var finding = _autoOperationDescriptionsRepository.GetDescriptionById(id);
            if (finding.IsFailure)
            {
                return NotFound(finding.Error);
            }
            return Ok(finding.Value);
        }

        /// <summary>
        /// Получить список типовых маршрутов по идетификатору описания автооперации
        /// </summary>
        [ProducesResponseType(200, Type = typeof(IEnumerable<GetOperDescrTBPListOutputDto>))]
        [ProducesResponseType(404, Type = typeof(string))]
        [HttpGet("descriptions/{id:int}/typical-processes")]
        public IActionResult GetOperDescrTBPList(int id)
        {
            // The description is looked up first so that an unknown id gives 404 instead of
            // whatever the contract returns for it.
            var finding = _autoOperationDescriptionsRepository.GetDescriptionById(id);
            if (finding.IsFailure)
            {
                return NotFound(finding.Error);
            }

            // The contract's rows are mapped to DTOs by ReadToEnumerable and materialized with
            // ToList before they are returned.
            var dto = _autoOperationContract
                .GetOperDescrTBPList(id)
                .ReadToEnumerable<GetOperDescrTBPListOutputDto>()
                .ToList();

            return Ok(dto);
        }

        /// <summary>
        /// Создать автооперацию (стартовую автооперацию, условие перехода)
        /// </summary>
        /// <param name="objectParams">Поля описания автооперации</param>
        [ProducesResponseType(200, Type = typeof(GetAutoOperationListOutputDto))]
        [ProducesResponseType(400, Type = typeof(string))]
        [ProducesResponseType(404, Type = typeof(string))]
        [ProducesResponseType(409, Type = typeof(string))]
        [ProducesResponseType(422, Type = typeof(string))]
        [HttpPost("descriptions")]
        public async Task<IActionResult> CreateAutoOperation(CreateAutoOperationInputDto objectParams)
        {
            // The type is checked before anything else, so an invalid type gives 422 even if other
            // fields are also wrong.
            var validateResult = EnumValidator.CheckEnum(objectParams.Type);
            if (validateResult.IsFailure)
            {
                return UnprocessableEntity(validateResult.Error);
            }

            // At least one script source is required; whitespace-only script text counts as
            // missing when no HandlerId is given.
            if (objectParams.HandlerId == null && string.IsNullOrWhiteSpace(objectParams.Script))
            {
                return BadRequest("У автооперации должен быть указан идентификатор серверного скрипта или текст скрипта.");
            }

            // Variables are optional; when they are present, they are all validated together and
            // one 400 reports every problem.
            if (objectParams.Variables != null)
            {
                var isChecked = AutoOperationVariableValueValidator.Validate(objectParams.Variables);
                if (!isChecked.IsValid)
                {
                    return BadRequest(isChecked.Message);
                }
            }

            // Success here means a description with this name and type already exists, so success
            // is the conflict case.
            var isUnique = _autoOperationDescriptionsRepository.GetDescriptionByNameAndType(objectParams.Name, objectParams.Type);

            if (isUnique.IsSuccess)
            {
                // The type only picks the label used in the conflict message; any type other than
                // the two listed gets a generic label.
                var nameType = objectParams.Type switch
                {
                    AutoOperationTypes.Condition => "Условие перехода",
                    AutoOperationTypes.AutoOperation => "Автооперация",
                    _ => "Описание для указанного типа"
                };
                return Conflict($"{nameType} с названием {objectParams.Name} уже существует.");
            }

            if (objectParams.HandlerId != null)
            {
                // Only the error part (Item2) of the returned pair is used; a missing script gives
                // 404 and nothing is created.
                var selectedServerScript = await _gssFacade.GetScriptByFolderGuidAsync_V4(objectParams.HandlerId.Value);
                if (selectedServerScript.Item2.HasError)
                {
                    return NotFound(selectedServerScript.Item2.Error);
                }
            }

            // The contract receives the type as its int value and the handler as its Guid string,
            // or null; the returned id is used for the variables and for the re-read.
            var newId = _autoOperationContract.CreateAutoOperation(objectParams.Name,
                                                                   (int)objectParams.Type,
                                                                   objectParams.IsAllowed,
                                                                   objectParams.HandlerId?.ToString(),
                                                                   objectParams.Script,
                                                                   objectParams.IsFinishing);

            // Empty data packet: four fields (type, name, value, read-only flag) and no rows. It
            // is stored as is when no variables are given, and otherwise it is the base that the
            // variables are written into.
            var variableXml = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" +
                              "  <DATAPACKET Version=\"2.0\"><METADATA><FIELDS><FIELD attrname=\"_VARTYPE\" fieldtype=\"string\" WIDTH=\"50\"/>" +
                              "<FIELD attrname=\"_VARNAME\" fieldtype=\"string\" WIDTH=\"255\"/><FIELD attrname=\"_VALUE\" fieldtype=\"string\" WIDTH=\"255\"/>" +
                              "<FIELD attrname=\"_READONLY\" fieldtype=\"boolean\"/></FIELDS><PARAMS/></METADATA><ROWDATA></ROWDATA></DATAPACKET>";
            if (objectParams.Variables != null)
            {
                variableXml = AutoOperationVariablesParseHelper.SetVariablesToXml(variableXml, objectParams.Variables);
            }
            // Called on every create, so a new description always gets a variables packet, even an
            // empty one.
            _autoOperationContract.AddOperParams(newId, variableXml); //Задание значения переменной для автооперации (условия перехода)

            // Re-read by the new id so the response carries the stored record rather than the
            // request echoed back.
            var createdDescription = _autoOperationDescriptionsRepository.GetDescriptionById(newId);

            return Ok(createdDescription.Value);
        }

        /// <summary>
        /// Обновить автооперацию (стартовую автооперацию, условие перехода)
        /// </summary>
        /// <param name="id">Id описания автооперации</param>
        /// <param name="objectParams">Поля описания автооперации</param>
        [ProducesResponseType(200, Type = typeof(GetAutoOperationListOutputDto))]
        [ProducesResponseType(400, Type = typeof(string))]
        [ProducesResponseType(404, Type = typeof(string))]
        [ProducesResponseType(409, Type = typeof(string))]
        [ProducesResponseType(422, Type = typeof(string))]
        [HttpPatch("descriptions/{id:int}")]
        public async Task<IActionResult> UpdateAutoOperation(int id, UpdateAutoOperationInputDto objectParams)
        {
            // In a PATCH the type may be omitted; it is validated only when it is sent.
            if (objectParams.Type != null)
            {
                var validateResult = EnumValidator.CheckEnum(objectParams.Type.Value);
                if (validateResult.IsFailure)
                {
                    return UnprocessableEntity(validateResult.Error);
                }
            }

            // Deleting both at once is refused because the description would be left with neither
            // a script id nor script text.
            if (objectParams.DeleteHandlerId == true && objectParams.DeleteScript == true)
            {
                return BadRequest("Нельзя одновременно удалить идентификатор серверного скрипта и текст скрипта.");
            }

            if (objectParams.Variables != null)
            {
                var isChecked = AutoOperationVariableValueValidator.Validate(objectParams.Variables);
                if (!isChecked.IsValid)
                {
                    return BadRequest(isChecked.Message);
                }
            }

            // The script check comes before the description lookup, so a missing script gives 404
            // even when the id is valid.
            if (objectParams.HandlerId != null)
            {
                var selectedServerScript = await _gssFacade.GetScriptByFolderGuidAsync_V4(objectParams.HandlerId.Value);
                if (selectedServerScript.Item2.HasError)
                {
                    return NotFound(selectedServerScript.Item2.Error);
                }
            }

            var findDescription = _autoOperationDescriptionsRepository.GetDescriptionById(id);
            if (findDescription.IsFailure)
            {
                return NotFound(findDescription.Error);
            }

            var originalDescription = findDescription.Value;

            // Uniqueness is rechecked only when the name or type changes, and the missing part
            // comes from the stored record. Example: renaming to "A" while keeping type Condition
            // looks up ("A", Condition); a match with the same id is this description itself, so
            // it is not a conflict.
            if (!string.IsNullOrEmpty(objectParams.Name) || objectParams.Type != null)
            {
                var type = objectParams.Type ?? originalDescription.Type;
                var name = objectParams.Name ?? originalDescription.Name;
                var isUnique = _autoOperationDescriptionsRepository.GetDescriptionByNameAndType(name, type);

                if (isUnique.IsSuccess && isUnique.Value.Id != id)
                {
                    var nameType = type switch
                    {
                        AutoOperationTypes.Condition => "Условие перехода",
                        AutoOperationTypes.AutoOperation => "Автооперация",
                        _ => "Описание для указанного типа"
                    };
                    return Conflict($"{nameType} с названием {name} уже существует.");
                }
            }

            // Fills the request object in place from the stored description; the .Value reads in
            // the UpdateAutoOperation call below depend on this running first.
            SetUpdateDescriptionParams(objectParams, originalDescription);
            // Checked after the merge, so removing one script source is allowed only while the
            // other remains, either sent or stored. Example: DeleteScript=true with no HandlerId
            // sent and none stored gives 400.
            if (objectParams.HandlerId == null && string.IsNullOrEmpty(objectParams.Script))
            {
                return BadRequest("У автооперации должен быть указан идентификатор серверного скрипта или текст скрипта.");
            }

            // The contract receives the full merged record, not just the changed fields.
            _autoOperationContract.UpdateAutoOperation(id,
                                                       objectParams.Name,
                                                       (int)objectParams.Type.Value,
                                                       objectParams.IsActive.Value,
                                                       objectParams.HandlerId?.ToString(),
                                                       objectParams.Script,
                                                       objectParams.IsFinishing.Value);

            // New variables are merged into the stored XML, not into a fresh template, and are
            // written only when they are sent.
            if (objectParams.Variables != null)
            {
                originalDescription.VariablesXml = AutoOperationVariablesParseHelper.SetVariablesToXml(
                    originalDescription.VariablesXml,
                    objectParams.Variables);
                _autoOperationContract.AddOperParams(id, originalDescription.VariablesXml);
            }

            // Re-read so the response reflects both the field update and the variable write.
            var updatedDescription = _autoOperationDescriptionsRepository.GetDescriptionById(id);

            return Ok(updatedDescription.Value);
        }

        /// <summary>
        /// Completes a PATCH request from the stored description: a missing, empty or
        /// whitespace-only Name or Script, and each null field, take the stored value. The delete
        /// flags run last, so they override both sent and stored values. Example: HandlerId sent
        /// together with DeleteHandlerId=true ends with HandlerId null.
        /// </summary>
        private static void SetUpdateDescriptionParams(UpdateAutoOperationInputDto objectParams, GetAutoOperationListOutputDto originalDescription)
        {
            if (string.IsNullOrWhiteSpace(objectParams.Name))
            {
                objectParams.Name = originalDescription.Name;
            }
            if (objectParams.Type == null)
            {
                objectParams.Type = originalDescription.Type;
            }
            // The request's IsActive corresponds to the stored IsAllowed.
            if (objectParams.IsActive == null)
            {
                objectParams.IsActive = originalDescription.IsAllowed;
            }
            if (objectParams.HandlerId == null)
            {
                objectParams.HandlerId = originalDescription.HandlerId;
            }
            if (string.IsNullOrWhiteSpace(objectParams.Script))
            {
                objectParams.Script = originalDescription.Script;
            }
            if (objectParams.IsFinishing == null)
            {
                objectParams.IsFinishing = originalDescription.IsFinishing;
            }

            // Applied after the fill-in, so a stored handler or script cannot come back once its
            // delete flag is set.
            if (objectParams.DeleteHandlerId == true)
            {
                objectParams.HandlerId = null;
            }

            if (objectParams.DeleteScript == true)
            {
                objectParams.Script = null;
            }
        }

        /// <summary>
        /// Сделать доступным/недоступным для выбора описание автооперации (стартовую автооперацию, условие перехода)
        /// </summary>
        /// <remarks>
        /// Примечание: при значении параметра Accessibility.IsAccessible = false,
        /// это называется в пользовательскомом интерфейсе "сделать недоступным для выбора",
        /// при значении параметра Accessibility.IsAccessible = true,
        /// это называется в пользовательскомом интерфейсе "сделать доступным для выбора"
        /// </remarks>
        /// <param name="id">Id описания автооперации</param>
        /// <param name="objectParams">Поля доступности для выбора</param>
        [ProducesResponseType(404, Type = typeof(string))]
        [HttpPut("descriptions/{id:int}/accessible")]
        public IActionResult SetOperAccessible(int id, SetOperAccessibleInputDto objectParams)
        {
            // An unknown id gives 404 before any change is made.
            var finding = _autoOperationDescriptionsRepository.GetDescriptionById(id);
            if (finding.IsFailure)
            {
                return NotFound(finding.Error);
            }

            var autoOper = finding.Value;
            // The contract is called only when the requested state differs from the stored one; a
            // request for the same state still returns 200. The flag is passed as 1 or 0.
            if (autoOper.IsAllowed != objectParams.IsAccessible)
            {
                _autoOperationContract.SetOperAccessible(id, objectParams.IsAccessible ? 1 : 0);
            }

            return Ok();
        }

        /// <summary>
        /// Удалить автооперацию (стартовую автооперацию, условие перехода)
        /// </summary>
        /// <param name="id">Id описания автооперации</param>
        [ProducesResponseType(404, Type = typeof(string))]
        [HttpDelete("descriptions/{id:int}")]
        public IActionResult DeleteAutoOperation(int id)
        {
            // The existence check turns an unknown id into 404 instead of passing it to the
            // contract's delete.
            var finding = _autoOperationDescriptionsRepository.GetDescriptionById(id);
            if (finding.IsFailure)
            {
                return NotFound(finding.Error);
            }

            _autoOperationContract.DeleteAutoOperation(id);

            return Ok();
        }
        
        /// <summary>
        /// Изменить переменные описания автооперации
        /// </summary>
        /// <param name="id">Id описания автооперации</param>
        /// <param name="objectParams">Переменные описания автооперации</param>
        [ProducesResponseType(200, Type = typeof(GetAutoOperationListOutputDto))]
        [ProducesResponseType(400, Type = typeof(string))]
        [ProducesResponseType(404, Type = typeof(string))]
        [HttpPost("descriptions/{id:int}/variables")]
        public IActionResult SetAutoOperationDescriptionVariables(int id, AutoOperationVariable[] objectParams)
        {
            // A null body skips validation and is then treated as an empty array when the
            // variables are merged.
            if (objectParams != null)
            {
                var isChecked = AutoOperationVariableValueValidator.Validate(objectParams);
                if (!isChecked.IsValid)
                {
                    return BadRequest(isChecked.Message);
                }
            }

            var findDescription = _autoOperationDescriptionsRepository.GetDescriptionById(id);
            if (findDescription.IsFailure)
            {
                return NotFound(findDescription.Error);
            }

            var originalDescription = findDescription.Value;
            // The variables are merged into the stored XML, and the result replaces the stored
            // packet through AddOperParams.
            var variableXml = AutoOperationVariablesParseHelper.SetVariablesToXml(
                originalDescription.VariablesXml,
                objectParams ?? Array.Empty<AutoOperationVariable>());
            _autoOperationContract.AddOperParams(id, variableXml);

            // Re-read so the response shows the variables as stored.
            var updatedDescription = _autoOperationDescriptionsRepository.GetDescriptionById(id);

            return Ok(updatedDescription.Value);
        }
    }
}
