using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ExternalObjects
{
    /// <summary>
    /// Методы для работы с внешними объектами.
    /// </summary>
    [Tags("ExternalObjects")]
    [Route("api/ExternalObjects")]
    [ApiVersion("1.0")]
    public class ExternalObjectsControllerV1 : ApiController
    {
        #region Fields & Properties

        /// <summary>
        /// Protected so that controllers for later API versions deriving from this class call the
        /// same contract instance.
        /// </summary>
        protected readonly IExternalObjectsContract _externalObjectsSystem;

        #endregion //Fields & Properties


        /// <summary>
        /// .ctor
        /// </summary>
        public ExternalObjectsControllerV1(IExternalObjectsContract externalObjectsSystem)
        {
            // Stored as given, with no null check. Every action dereferences it directly.
            _externalObjectsSystem = externalObjectsSystem;
        }

        #region Методы API

        /// <summary>
        /// Получить список используемых БО.
        /// </summary>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-bo-servers")]
        public IEnumerable<GetBOServersOutputDto> GetBOServers()
        {
            // Unlike most endpoints here, this one carries no Obsolete mark. It stays in the
            // documented API for all versions.
            return _externalObjectsSystem.GetBOServers().ReadToEnumerable<GetBOServersOutputDto>();
        }

        /// <summary>
        /// Получить список доступных типов БО.
        /// </summary>
        /// <remarks> остался только для совместимости с версиями меньше 3.0.0.3(поставщик BO не может быть выгружен из СПДС в выгрузчики из ТП и ТК без этого метода возвращающего список типов BO.3)</remarks>
        [TestCoverage("1.0", "2.0", "3.0")]
        [IgnoreApiExceptVersionTo("3.0")]
        [IgnoreApiExceptVersionTo("2.0")]
        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete("Метод API устарел.")]
        [HttpGet("get-types-bo")]
        public IEnumerable<GetTypesBOOutputDto> GetTypesBO()
        {
            // Kept only so older clients that still call it keep working. The rows pass through
            // ReadToEnumerable unchanged.
            return _externalObjectsSystem.GetTypesBO().ReadToEnumerable<GetTypesBOOutputDto>();
        }

        /// <summary>
        /// Зарегистрировать информацию о подключении к внешнему объекту.<br />
        /// 1.0<br />
        /// CREATE DLL = <b>[AsBoServer]</b><br />
        /// Файл регистрации = <b>RegBoServer.INI</b>
        /// </summary>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("update-bo-server")]
        public int UpdateBOServer([FromBody] UpdateBOServerInputDto objectParams)
        {
            // The contract's result is cast to int to form the response value. Whatever
            // UpdateBOServer returns must convert to int for the endpoint to answer.
            return (int)_externalObjectsSystem.UpdateBOServer(
                objectParams.Name,
                objectParams.NewName,
                objectParams.Server,
                objectParams.Client,
                objectParams.Version,
                objectParams.Options,
                objectParams.ConnectionString);
        }

        /// <summary>
        /// Сопоставление атрибутов доступных из РДМ и атрибутов внешнего объекта
        /// </summary>
        /// <param name="objectParams"></param>
        /// <remarks> остался только для совместимости с версиями меньше 3.0.0.3(обобщение методов с удалением префикса "2")</remarks>
        [TestCoverage("1.0", "2.0", "3.0")]
        [IgnoreApiExceptVersionTo("3.0")]
        [IgnoreApiExceptVersionTo("2.0")]
        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete("Метод API устарел.")]
        [HttpPost("map-pdm-attr-to-bo-attr-2")]
        public void MapPDMAttrToBOAttr2([FromBody] MapPDMAttrToBOAttr2InputDto objectParams)
        {
            // No validation happens in this layer. ClassId, AttrName and BoAttr reach the contract
            // exactly as sent.
            _externalObjectsSystem.MapPDMAttrToBOAttr2(
                objectParams.ClassId,
                objectParams.AttrName,
                objectParams.BoAttr
                );
        }

        /// <summary>
        /// Удаление сопоставления атрибутов доступных из РДМ и атрибутов внешнего объекта
        /// </summary>
        /// <remarks> остался только для совместимости с версиями меньше 3.0.0.3(обобщение методов с удалением префикса "2")</remarks>
        [TestCoverage("1.0", "2.0", "3.0")]
        [IgnoreApiExceptVersionTo("3.0")]
        [IgnoreApiExceptVersionTo("2.0")]
        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete("Метод API устарел.")]
        [HttpPost("unmap-pdm-attr-2")]
        public void UnMapPDMAttr2([FromBody] UnMapPDMAttr2InputDto objectParams)
        {
            // The mapping is removed by ClassId and AttrName only. The BoAttr given to
            // map-pdm-attr-to-bo-attr-2 is not needed to remove it.
            _externalObjectsSystem.UnMapPDMAttr2(
                objectParams.ClassId,
                objectParams.AttrName
                );
        }

        /// <summary>
        /// Привязать внешний объект к типу.
        /// 1.0<br />
        /// ОБРАТИТЕ ВНИМАНИЕ: метод устарел. Используйте add-type-server-class
        /// </summary>
        /// <remarks> остался только для совместимости с версиями меньше 3.0.0.3(обобщение методов с удалением префикса "3") </remarks>
        [TestCoverage("1.0", "2.0", "3.0")]
        [IgnoreApiExceptVersionTo("3.0")]
        [IgnoreApiExceptVersionTo("2.0")]
        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete("Метод API устарел.")]
        [HttpPost("bind-server-to-type-3")]
        public void BindServerToType3([FromBody] BindServerToType3InputDto objectParams)
        {
            // The type and server are given by name, not by id. Any lookup or existence check is
            // left to the contract.
            _externalObjectsSystem.BindServerToType3(
                objectParams.TypeName,
                objectParams.ServerName);
        }

        /// <summary>
        /// Обновить родительскую БО список в таблице TYPES_BOUND.<br />
        /// 1.0<br />
        /// ОБРАТИТЕ ВНИМАНИЕ: метод устарел. Используйте update-type-server-class
        /// </summary>
        /// <remarks> остался только для совместимости с версиями меньше 3.0.0.3(обобщение методов с удалением префикса "3") </remarks>
        [TestCoverage("1.0", "2.0", "3.0")]
        [IgnoreApiExceptVersionTo("3.0")]
        [IgnoreApiExceptVersionTo("2.0")]
        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete("Метод API устарел.")]
        [HttpPost("update-server-to-type-bound-3")]
        public void UpdateServerToTypeBound3([FromBody] UpdateServerToTypeBound3InputDto objectParams)
        {
            // Node is passed with the type and server names. Its meaning is defined by the
            // contract, not here.
            _externalObjectsSystem.UpdateServerToTypeBound3(
                objectParams.TypeName,
                objectParams.ServerName,
                objectParams.Node);
        }

        /// <summary>
        /// Отвязать внешний объект с типом.<br />
        /// 1.0<br />
        /// ОБРАТИТЕ ВНИМАНИЕ: метод устарел. Используйте delete-type-server-class
        /// </summary>
        /// <remarks> остался только для совместимости с версиями меньше 3.0.0.3(обобщение методов с удалением префикса "3") </remarks>
        [TestCoverage("1.0", "2.0", "3.0")]
        [IgnoreApiExceptVersionTo("3.0")]
        [IgnoreApiExceptVersionTo("2.0")]
        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete("Метод API устарел.")]
        [HttpPost("unbind-server-from-type-3")]
        public void UnBindServerFromType3([FromBody] UnBindServerFromType3InputDto objectParams)
        {
            // Unbinding uses the same TypeName and ServerName pair as bind-server-to-type-3.
            _externalObjectsSystem.UnBindServerFromType3(objectParams.TypeName, objectParams.ServerName);
        }

        /// <summary>
        /// Добавить хранилище данных к состоянию перехода для класса.
        /// </summary>
        /// <param name="objectParams"></param>
        /// <remarks> остался только для совместимости с версиями меньше 3.0.0.3(обобщение методов с удалением префикса "2")</remarks>
        [TestCoverage("1.0", "2.0", "3.0")]
        [IgnoreApiExceptVersionTo("3.0")]
        [IgnoreApiExceptVersionTo("2.0")]
        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete("Метод API устарел.")]
        [HttpPost("add-type-state-bo-state-2")]
        public void AddTypeStateBOState2([FromBody] AddTypeStateBOState2InputDto objectParams)
        {
            // BindingObjectState is passed as sent. Adding the same state twice is handled, or
            // not, by the contract.
            _externalObjectsSystem.AddTypeStateBOState2(
                objectParams.ClassId,
                objectParams.StateName,
                objectParams.BindingObjectState
                );
        }

        /// <summary>
        /// Обновить хранилище данных к состоянию перехода для класса.
        /// </summary>
        /// <param name="objectParams"></param>
        /// <remarks> остался только для совместимости с версиями меньше 3.0.0.3(обобщение методов с удалением префикса "2")</remarks>
        [TestCoverage("1.0", "2.0", "3.0")]
        [IgnoreApiExceptVersionTo("3.0")]
        [IgnoreApiExceptVersionTo("2.0")]
        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete("Метод API устарел.")]
        [HttpPost("update-type-state-bo-state-2")]
        public void UpdateTypeStateBOState2([FromBody] UpdateTypeStateBOState2InputDto objectParams)
        {
            // OldBoState selects which existing state binding of the class state to change, and
            // NewBoState replaces it. Both are passed through unchanged.
            _externalObjectsSystem.UpdateTypeStateBOState2(
                objectParams.ClassId,
                objectParams.StateName,
                objectParams.OldBoState,
                objectParams.NewBoState
                );
        }

        /// <summary>
        /// Убрать хранилище данных к состоянию перехода для класса.
        /// </summary>
        /// <param name="objectParams"></param>
        /// <remarks> остался только для совместимости с версиями меньше 3.0.0.3(обобщение методов с удалением префикса "2")</remarks>
        [TestCoverage("1.0", "2.0", "3.0")]
        [IgnoreApiExceptVersionTo("3.0")]
        [IgnoreApiExceptVersionTo("2.0")]
        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete("Метод API устарел.")]
        [HttpDelete("del-type-state-bo-state-2")]
        public void DelTypeStateBOState2([FromBody] DelTypeStateBOState2InputDto objectParams)
        {
            // The arguments are bound from the request body even though the verb is DELETE.
            // Callers must send a JSON body with the DELETE request, not query parameters.
            _externalObjectsSystem.DelTypeStateBOState2(
                objectParams.ClassId,
                objectParams.StateName,
                objectParams.BoState
                );
        }

        /// <summary>
        /// Получить список соответствий состояний и состояний хранилищ данных для класса.
        /// </summary>
        /// <param name="classId"></param>
        /// <param name="stateName"></param>
        /// <remarks> остался только для совместимости с версиями меньше 3.0.0.3(обобщение методов с удалением префикса "2")</remarks>
        [TestCoverage("1.0", "2.0", "3.0")]
        [IgnoreApiExceptVersionTo("3.0")]
        [IgnoreApiExceptVersionTo("2.0")]
        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete("Метод API устарел.")]
        [HttpGet("get-class-state-bo-states")]
        public IEnumerable<GetClassStateBOStatesOutputDto> GetClassStateBOStates(int classId, string stateName)
        {
            // classId and stateName come from the query string. An omitted stateName is bound as
            // null and passed on as is.
            return _externalObjectsSystem.GetClassStateBOStates(classId, stateName).ReadToEnumerable<GetClassStateBOStatesOutputDto>();
        }

        /// <summary>
        /// Получить список атрибутов внешнего объекта, доступных для класса.
        /// 1.0
        /// </summary>
        /// <param name="classId"></param>
        [TestCoverage("1.0", "2.0", "3.0")]
        [IgnoreApiExceptVersionTo("3.0")]
        [IgnoreApiExceptVersionTo("2.0")]
        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete("Метод API устарел.")]
        [HttpGet("get-class-attrs")]
        public IEnumerable<GetClassAttrsOutputDto> GetClassAttrs(int classId)
        {
            // ToList builds the whole list inside the action. The other list endpoints return the
            // ReadToEnumerable result without it.
            return _externalObjectsSystem.GetClassAttrs(classId).ReadToEnumerable<GetClassAttrsOutputDto>().ToList();
        }

        /// <summary>
        /// Привязать внешний объект к классу.
        /// </summary>
        /// <returns>Идентификатор типа класса TYPE_S.ID для последующей работы с классами</returns>
        /// <remarks> остался только для совместимости с версиями меньше 3.0.0.3(обобщение методов с удалением префикса "3") </remarks>
        [TestCoverage("1.0", "2.0", "3.0")]
        [IgnoreApiExceptVersionTo("3.0")]
        [IgnoreApiExceptVersionTo("2.0")]
        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete("Метод API устарел.")]
        [HttpPost("add-type-server-class")]
        public int AddTypeServerClass([FromBody] AddTypeServerClassInputDto objectParams)
        {
            // The returned value is the TYPE_S.ID from the returns doc, which the caller keeps for
            // further work with the class. The input fields go to the contract without checks
            // here.
            return _externalObjectsSystem.AddTypeServerClass(
                objectParams.TypeName,
                objectParams.ServerName,
                objectParams.ClassName,
                objectParams.BoClass,
                objectParams.ProductSource,
                objectParams.StateSource,
                objectParams.Node);
        }

        /// <summary>
        /// Обновить внешний объект к классу по идентификатору класса.
        /// </summary>
        /// <remarks> остался только для совместимости с версиями меньше 3.0.0.3(обобщение методов с удалением префикса "3") </remarks>
        [TestCoverage("1.0", "2.0", "3.0")]
        [IgnoreApiExceptVersionTo("3.0")]
        [IgnoreApiExceptVersionTo("2.0")]
        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete("Метод API устарел.")]
        [HttpPost("update-type-server-class")]
        public void UpdateTypeServerClass([FromBody] UpdateTypeServerClassInputDto objectParams)
        {
            // The class binding is located by ClassId alone. TypeName and ServerName are not
            // parameters, so this call cannot move a class to another type or server.
            _externalObjectsSystem.UpdateTypeServerClass(
                objectParams.ClassId,
                objectParams.ClassName,
                objectParams.BoClass,
                objectParams.ProductSource,
                objectParams.StateSource,
                objectParams.Node);
        }

        /// <summary>
        /// Удалить внешний объект с типом.
        /// </summary>
        /// <remarks> остался только для совместимости с версиями меньше 3.0.0.3(обобщение методов с удалением префикса "3") </remarks>
        [TestCoverage("1.0", "2.0", "3.0")]
        [IgnoreApiExceptVersionTo("3.0")]
        [IgnoreApiExceptVersionTo("2.0")]
        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete("Метод API устарел.")]
        [HttpDelete("delete-type-server-class")]
        public void DeleteTypeServerClass([FromBody] DeleteTypeServerClassInputDto objectParams)
        {
            // As with the other DELETE endpoint, ClassId is read from the body, so a DELETE
            // without a body carries no id.
            _externalObjectsSystem.DeleteTypeServerClass(
                objectParams.ClassId);
        }

        /// <summary>
        /// Выполняет получение списка серверов привязки данных для типа из таблицы TYPES_BOUND
        /// </summary>
        /// <param name="typeName">Тип</param>
        /// <returns>Сервер привязки данных</returns>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-type-server")]
        public ActionResult<GetTypeServerOutputDto> GetTypeServer(string typeName)
        {
            // typeName is read from the query string. If it is omitted it arrives as null, and the
            // not-found messages then show an empty name.
            var tableResult = _externalObjectsSystem.GetTypeServer(typeName);

            // A null Value means the type itself is absent. That case is checked before the rows
            // are read so the caller can tell it apart from an existing type with no bound server.
            // Both cases answer 404, but with different messages.
            if (tableResult.Value == null)
                return NotFound($"Тип с названием = \"{typeName}\" не существует в БД ЛОЦМАН:PLM!");

            // Only the first row is returned, and any further rows from the contract are dropped.
            // An empty row set yields null here, not an exception.
            var result = tableResult.ReadToEnumerable<GetTypeServerOutputDto>().FirstOrDefault();
            // Reached only when the type exists but the contract returned no rows for it, which is
            // the second 404 case.
            if (result == null)
                return NotFound($"Тип с названием = \"{typeName}\" не имеет связи ни с одним сервером привязки данных!");

            // The DTO converts implicitly to ActionResult, giving a 200 response with the single
            // row.
            return result;
        }

        /// <summary>
        /// Получить информацию о BO для класса
        /// </summary>
        /// <remarks> остался только для совместимости с версиями меньше 3.0.0.3(обобщение методов с удалением префикса "2")</remarks>
        [TestCoverage("1.0", "2.0", "3.0")]
        [IgnoreApiExceptVersionTo("3.0")]
        [IgnoreApiExceptVersionTo("2.0")]
        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete("Метод API устарел.")]
        [HttpGet("get-type-class-bo-links")]
        public IEnumerable<GetTypeClassBOLinksOutputDto> GetTypeClassBOLinks(int classId)
        {
            // Returns the rows for the given classId as the contract produces them. An unknown
            // classId is not turned into a 404 here.
            return _externalObjectsSystem.GetTypeClassBOLinks(classId).ReadToEnumerable<GetTypeClassBOLinksOutputDto>();
        }

        /// <summary>
        /// Получить информацию о сопоставлении атрибутов РДМ и BO
        /// </summary>
        /// <param name="linkBOId"></param>
        /// <remarks> остался только для совместимости с версиями меньше 3.0.0.3(обобщение методов с удалением префикса "2")</remarks>
        [TestCoverage("1.0", "2.0", "3.0")]
        [IgnoreApiExceptVersionTo("3.0")]
        [IgnoreApiExceptVersionTo("2.0")]
        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete("Метод API устарел.")]
        [HttpGet("get-class-bo-link-attrs")]
        public IEnumerable<GetClassBOLinkAttrsOutputDto> GetClassBOLinkAttrs(int linkBOId)
        {
            // linkBOId comes from the query string. A missing value binds to 0 and is sent to the
            // contract as 0.
            return _externalObjectsSystem.GetClassBOLinkAttrs(linkBOId).ReadToEnumerable<GetClassBOLinkAttrsOutputDto>();
        }

        /// <summary>
        /// Сопоставить PDM не родителю с классом BO
        /// </summary>
        /// <remarks> остался только для совместимости с версиями меньше 3.0.0.3(обобщение методов с удалением префикса "2")</remarks>
        [TestCoverage("1.0", "2.0", "3.0")]
        [IgnoreApiExceptVersionTo("3.0")]
        [IgnoreApiExceptVersionTo("2.0")]
        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete("Метод API устарел.")]
        [HttpPost("map-class-bo-link")]
        public int MapClassBOLink([FromBody] MapClassBOLinkInputDto objectParams)
        {
            // The int from the contract is returned to the caller unchanged. The ClassId,
            // TypesLinkId and the two codes are passed through without checks.
            return _externalObjectsSystem.MapClassBOLink(
                objectParams.ClassId, objectParams.TypesLinkId,
                objectParams.LinkBOCode, objectParams.QuantityBOCode);
        }

        /// <summary>
        /// Удалить PDM не родителя с классом BO
        /// </summary>
        /// <remarks> остался только для совместимости с версиями меньше 3.0.0.3(обобщение методов с удалением префикса "2")</remarks>
        [TestCoverage("1.0", "2.0", "3.0")]
        [IgnoreApiExceptVersionTo("3.0")]
        [IgnoreApiExceptVersionTo("2.0")]
        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete("Метод API устарел.")]
        [HttpPost("unmap-class-bo-link")]
        public void UnMapClassBOLink([FromBody] UnMapClassBOLinkInputDto objectParams)
        {
            // Removes the link by the same ClassId and TypesLinkId pair that map-class-bo-link
            // takes. The LinkBOCode and QuantityBOCode are not needed.
            _externalObjectsSystem.UnMapClassBOLink(objectParams.ClassId, objectParams.TypesLinkId);
        }

        /// <summary>
        /// Сопоставить атрибут PDM не родителя с атрибутом BO
        /// </summary>
        /// <remarks> остался только для совместимости с версиями меньше 3.0.0.3(обобщение методов с удалением префикса "2")</remarks>
        [TestCoverage("1.0", "2.0", "3.0")]
        [IgnoreApiExceptVersionTo("3.0")]
        [IgnoreApiExceptVersionTo("2.0")]
        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete("Метод API устарел.")]
        [HttpPost("map-class-bo-link-attr")]
        public void MapClassBOLinkAttr([FromBody] MapClassBOLinkAttrInputDto objectParams)
        {
            _externalObjectsSystem.MapClassBOLinkAttr(
                objectParams.LinkBOId, 
                objectParams.AttrName,
                objectParams.AttrLinkBOCode);
        }

        /// <summary>
        /// Удалить сопоставление атрибута PDM не родителя с атрибутом BO
        /// </summary>
        /// <remarks> остался только для совместимости с версиями меньше 3.0.0.3(обобщение методов с удалением префикса "2")</remarks>
        [TestCoverage("1.0", "2.0", "3.0")]
        [IgnoreApiExceptVersionTo("3.0")]
        [IgnoreApiExceptVersionTo("2.0")]
        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete("Метод API устарел.")]
        [HttpPost("unmap-class-bo-link-attr")]
        public void UnMapClassBOLinkAttr([FromBody] UnMapClassBOLinkAttrInputDto objectParams)
        {
            // Keyed by LinkBOId and AttrName, the same pair map-class-bo-link-attr uses, without
            // AttrLinkBOCode.
            _externalObjectsSystem.UnMapClassBOLinkAttr(objectParams.LinkBOId, objectParams.AttrName);
        }

        #endregion //Методы API

    }
}
