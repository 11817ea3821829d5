using Microsoft.AspNetCore.Mvc;
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ConfigServer
{
  /// <summary>
  /// Web Api для СКД "Внешние объекты"
  /// </summary>
  /// <remarks>
  /// Здесь мы можем:
  /// получить список BO серверов, получить список типов BO
  /// обновить данные BO сервера, привязать атрибут PDM к атрибуту BO
  /// отвязать атрибут PDM от атрибута BO, связать сервер BO и тип
  /// обновить информацию о связи между сервером BO и типом, отвязать сервер BO от типа
  /// добавить связь состояния типа со состоянием BO, обновить связь состояния типа со состоянием BO
  /// удалить связь состояния типа со состоянием BO, получить связь состояния типа со состоянием BO
  /// получить атрибуты класса, создать в классе связку с типом из BO, обновить связку класса с типом BO
  /// удалить из класса связку с типом BO, получить информацию о связи типа класса с сервером и типом BO
  /// получить связь класса с типом BO
  /// привязать объект BO к классу через связь PDM или количество,
  /// отвязать объект BO для связи PDM или количество класса, получить атрибуты объекта BO, привязанные для связи PDM
  /// привязать к связи атрибута BO код привязанного к классу атрибута BO
  /// отвязать от связи атрибута BO код привязанного к классу атрибута BO
  /// </remarks>
  [Route("api/[controller]")]
  [ApiController]
  [ApiVersion("1.0")]
  public class ExternalObjectsController : ApiController
  {
    /// <summary>
    /// All external-object operations go through this contract. The controller only maps DTO fields
    /// to arguments and shapes the results.
    /// </summary>
    readonly IExternalObjectsContract _externalObjectsSystem;

    /// <summary>
    /// Инициализирует экземпляр класса <see cref="ExternalObjectsController" />.
    /// </summary>
    /// <param name="externalObjectsSystem">Экземпляр класса подсистемы сервера ExternalObjects с реализацией IExternalObjectsContract.</param>
    public ExternalObjectsController(IExternalObjectsContract externalObjectsSystem)
    {
      _externalObjectsSystem = externalObjectsSystem;
    }

    /// <summary>
    /// GET: api/ExternalObjects/get-bo-servers.
    /// Получить список BO серверов.
    /// </summary>
    /// <returns>Список BO серверов.</returns>
    [HttpGet("get-bo-servers")]
    public IEnumerable<GetBOServersOutputDto> GetBOServers()
    {
      // The contract returns tabular data, which ReadToEnumerable maps row by row onto the output
      // DTO. Property names on the DTO must match what the contract returns.
      return _externalObjectsSystem.GetBOServers().ReadToEnumerable<GetBOServersOutputDto>();
    }

    /// <summary>
    /// GET: api/ExternalObjects/get-types-bo.
    /// Получить список типов BO.
    /// </summary>
    /// <returns>Список типов BO.</returns>
    [HttpGet("get-types-bo")]
    public IEnumerable<GetTypesBOOutputDto> GetTypesBO()
    {
      return _externalObjectsSystem.GetTypesBO().ReadToEnumerable<GetTypesBOOutputDto>();
    }

    /// <summary>
    /// POST: api/ExternalObjects/update-bo-server.
    /// Обновить данные BO сервера.
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpPost("update-bo-server")]
    public int UpdateBOServer(UpdateBOServerInputDto objectParams)
    {
      // Name identifies the server to update and NewName is its replacement name. Passing the same
      // value for both keeps the name unchanged. The contract result is cast to int for the
      // response body.
      return (int)_externalObjectsSystem.UpdateBOServer(objectParams.Name, objectParams.NewName, objectParams.Server,
        objectParams.Client, objectParams.Version, objectParams.Options, objectParams.ConnectionString);
    }

    /// <summary>
    /// POST: api/ExternalObjects/map-pdm-attr-to-bo-attr-2
    /// Привязать атрибут PDM к атрибуту BO
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpPost("map-pdm-attr-to-bo-attr-2")]
    public void MapPDMAttrToBOAttr2(MapPDMAttrToBOAttr2InputDto objectParams)
    {
      // The PDM attribute is addressed by class id plus attribute name, not by attribute id. The
      // unmap call below must use the same pair.
      _externalObjectsSystem.MapPDMAttrToBOAttr2(objectParams.ClassId, objectParams.AttrName, objectParams.BoAttr);
    }

    /// <summary>
    /// POST: api/ExternalObjects/unmap-pdm-attr-2
    /// Отвязать атрибут PDM от атрибута BO
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpPost("unmap-pdm-attr-2")]
    public void UnMapPDMAttr2(UnMapPDMAttr2InputDto objectParams)
    {
      _externalObjectsSystem.UnMapPDMAttr2(objectParams.ClassId, objectParams.AttrName);
    }

    /// <summary>
    /// POST: api/ExternalObjects/bind-server-to-type-3
    /// Связать сервер BO и тип
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpPost("bind-server-to-type-3")]
    public void BindServerToType3(BindServerToType3InputDto objectParams)
    {
      // The type and the server are both passed by name, not by id. Bind, update and unbind must
      // all use the same TypeName and ServerName pair to refer to one binding.
      _externalObjectsSystem.BindServerToType3(objectParams.TypeName, objectParams.ServerName);
    }

    /// <summary>
    /// POST: api/ExternalObjects/update-server-to-type-bound-3
    /// Обновить информацию о связи между сервером BO и типом
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpPost("update-server-to-type-bound-3")]
    public void UpdateServerToTypeBound3(UpdateServerToTypeBound3InputDto objectParams)
    {
      // Node is the only value this call changes. The binding itself is located by the TypeName
      // and ServerName pair.
      _externalObjectsSystem.UpdateServerToTypeBound3(objectParams.TypeName, objectParams.ServerName, objectParams.Node);
    }

    /// <summary>
    /// POST: api/ExternalObjects/unbind-server-from-type-3
    /// Отвязать сервер BO от типа
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpPost("unbind-server-from-type-3")]
    public void UnBindServerFromType3(UnBindServerFromType3InputDto objectParams)
    {
      _externalObjectsSystem.UnBindServerFromType3(objectParams.TypeName, objectParams.ServerName);
    }

    /// <summary>
    /// POST: api/ExternalObjects/add-type-state-bo-state-2
    /// Добавить связь состояния типа со состоянием BO
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpPost("add-type-state-bo-state-2")]
    public void AddTypeStateBOState2(AddTypeStateBOState2InputDto objectParams)
    {
      // One PDM state is addressed by ClassId plus StateName. It can be linked to a BO state here,
      // and the update and delete calls below take the same pair.
      _externalObjectsSystem.AddTypeStateBOState2(objectParams.ClassId, objectParams.StateName,
        objectParams.BindingObjectState);
    }

    /// <summary>
    /// POST: api/ExternalObjects/update-type-state-bo-state-2
    /// Обновить связь состояния типа со состоянием BO
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpPost("update-type-state-bo-state-2")]
    public void UpdateTypeStateBOState2(UpdateTypeStateBOState2InputDto objectParams)
    {
      // Both the old and the new BO state are passed. The old one picks which link of this PDM
      // state to replace.
      _externalObjectsSystem.UpdateTypeStateBOState2(objectParams.ClassId, objectParams.StateName, objectParams.OldBoState,
        objectParams.NewBoState);
    }

    /// <summary>
    /// DELETE: api/ExternalObjects/del-type-state-bo-state-2
    /// Удалить связь состояния типа со состоянием BO
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpDelete("del-type-state-bo-state-2")]
    public void DelTypeStateBOState2(DelTypeStateBOState2InputDto objectParams)
    {
      // The DTO is bound from a DELETE request. BoState picks which link of the state to remove.
      _externalObjectsSystem.DelTypeStateBOState2(objectParams.ClassId, objectParams.StateName, objectParams.BoState);
    }

    /// <summary>
    /// GET: api/ExternalObjects/get-class-state-bo-states
    /// Получить связь состояния типа со состоянием BO
    /// </summary>
    /// <param name="classId">Идентификатор класса.</param>
    /// <param name="stateName">Название состояния.</param>
    /// <returns>Связи состояния класса с состояниями BO.</returns>
    [HttpGet("get-class-state-bo-states")]
    public IEnumerable<GetClassStateBOStatesOutputDto> GetClassStateBOStates(int classId, string stateName)
    {
      // Filters by both class and state name. The result is a list, so one PDM state may map to
      // several BO states.
      return _externalObjectsSystem.GetClassStateBOStates(classId, stateName).ReadToEnumerable<GetClassStateBOStatesOutputDto>();
    }

    /// <summary>
    /// GET: api/ExternalObjects/get-class-attrs
    /// Получить атрибуты из класса
    /// </summary>
    /// <param name="classId">Идентификатор класса.</param>
    /// <returns>Атрибуты из класса.</returns>
    [HttpGet("get-class-attrs")]
    public IEnumerable<GetClassAttrsOutputDto> GetClassAttrs(int classId)
    {
      // ToList materializes the rows before the action returns. Every other list action here
      // returns the mapped sequence as it is.
      return _externalObjectsSystem.GetClassAttrs(classId).ReadToEnumerable<GetClassAttrsOutputDto>().ToList();
    }

    /// <summary>
    /// POST: api/ExternalObjects/add-type-server-class
    /// Cоздать в классе связку с типом из BO
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpPost("add-type-server-class")]
    public int AddTypeServerClass(AddTypeServerClassInputDto objectParams)
    {
      // Class, type and server are given by name, and the returned int is passed on to the caller
      // unchanged. Update and delete then address the binding by ClassId instead.
      return _externalObjectsSystem.AddTypeServerClass(objectParams.TypeName, objectParams.ServerName, objectParams.ClassName,
        objectParams.BoClass, objectParams.ProductSource, objectParams.StateSource, objectParams.Node);
    }

    /// <summary>
    /// POST: api/ExternalObjects/update-type-server-class
    /// Обновить связку класса с типом BO
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpPost("update-type-server-class")]
    public void UpdateTypeServerClass(UpdateTypeServerClassInputDto objectParams)
    {
      _externalObjectsSystem.UpdateTypeServerClass(objectParams.ClassId, objectParams.ClassName, objectParams.BoClass,
        objectParams.ProductSource, objectParams.StateSource, objectParams.Node);
    }

    /// <summary>
    /// DELETE: api/ExternalObjects/delete-type-server-class
    /// Удалить из класса связку с типом BO
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpDelete("delete-type-server-class")]
    public void DeleteTypeServerClass(DeleteTypeServerClassInputDto objectParams)
    {
      _externalObjectsSystem.DeleteTypeServerClass(objectParams.ClassId);
    }

    /// <summary>
    /// GET: api/ExternalObjects/get-type-server.
    /// Получить информацию о связи типа класса с сервером и типом BO.
    /// </summary>
    /// <param name="typeName">Название типа.</param>
    /// <returns>Информация о связи класса с сервером.</returns>
    [HttpGet("get-type-server")]
    public ActionResult<GetTypeServerOutputDto> GetTypeServer(string typeName)
    {
      // Two different empty outcomes are told apart. A null table value means the type itself does
      // not exist. A table with no rows means the type exists but has no server binding. Both
      // answer 404 with different messages.
      Contracts.TableResult result = _externalObjectsSystem.GetTypeServer(typeName);
      if (result.Value == null)
      {
        return NotFound($"Тип с названием = \"{typeName}\" не существует в БД Лоцман!");
      }
      // Only the first row is returned. Any further bindings of the type are dropped from the
      // response.
      GetTypeServerOutputDto output = result.ReadToEnumerable<GetTypeServerOutputDto>().FirstOrDefault();
      if (output == null)
      {
        return NotFound($"Тип с названием = \"{typeName}\" не имеет связи ни с одним сервером привязки данных!");
      }

      return output;
    }

    /// <summary>
    /// GET: api/ExternalObjects/get-type-class-bo-links.
    /// Получить связь класса с типом BO
    /// </summary>
    /// <param name="classId">Идентификатор класса.</param>
    [HttpGet("get-type-class-bo-links")]
    public IEnumerable<GetTypeClassBOLinksOutputDto> GetTypeClassBOLinks(int classId)
    {
      return _externalObjectsSystem.GetTypeClassBOLinks(classId).ReadToEnumerable<GetTypeClassBOLinksOutputDto>();
    }

    /// <summary>
    /// GET: api/ExternalObjects/get-class-bo-link-attrs.
    /// Получить атрибуты объекта BO, привязанных к связи PDM или количество
    /// </summary>
    /// <param name="linkBOId">Идентификатор привязанного объекта.</param>
    [HttpGet("get-class-bo-link-attrs")]
    public IEnumerable<GetClassBOLinkAttrsOutputDto> GetClassBOLinkAttrs(int linkBOId)
    {
      return _externalObjectsSystem.GetClassBOLinkAttrs(linkBOId).ReadToEnumerable<GetClassBOLinkAttrsOutputDto>();
    }

    /// <summary>
    /// POST: api/ExternalObjects/map-class-bo-link
    /// Привязать объект BO к классу через связь PDM или количество
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpPost("map-class-bo-link")]
    public int MapClassBOLink(MapClassBOLinkInputDto objectParams)
    {
      // Binding is keyed by ClassId plus TypesLinkId. LinkBOCode and QuantityBOCode are stored
      // against that pair, and the unmap call takes the same pair. The returned int is passed on
      // unchanged.
      return _externalObjectsSystem.MapClassBOLink(objectParams.ClassId, objectParams.TypesLinkId, objectParams.LinkBOCode, objectParams.QuantityBOCode);
    }

    /// <summary>
    /// POST: api/ExternalObjects/unmap-class-bo-link
    /// Отвязать объект BO для связи PDM или количество класса
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpPost("unmap-class-bo-link")]
    public void UnMapClassBOLink(UnMapClassBOLinkInputDto objectParams)
    {
      _externalObjectsSystem.UnMapClassBOLink(objectParams.ClassId, objectParams.TypesLinkId);
    }

    /// <summary>
    /// POST: api/ExternalObjects/map-class-bo-link-attr
    /// Привязать к связи атрибута BO код привязанного к классу атрибута BO
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpPost("map-class-bo-link-attr")]
    public void MapClassBOLinkAttr(MapClassBOLinkAttrInputDto objectParams)
    {
      // LinkBOId identifies the link and AttrName the attribute within it. The unmap call below
      // removes by the same pair.
      _externalObjectsSystem.MapClassBOLinkAttr(objectParams.LinkBOId, objectParams.AttrName, objectParams.AttrLinkBOCode);
    }

    /// <summary>
    /// POST: api/ExternalObjects/unmap-class-bo-link-attr
    /// Отвязать от связи атрибута BO код привязанного к классу атрибута BO
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpPost("unmap-class-bo-link-attr")]
    public void UnMapClassBOLinkAttr(UnMapClassBOLinkAttrInputDto objectParams)
    {
      _externalObjectsSystem.UnMapClassBOLinkAttr(objectParams.LinkBOId, objectParams.AttrName);
    }
  }
}
