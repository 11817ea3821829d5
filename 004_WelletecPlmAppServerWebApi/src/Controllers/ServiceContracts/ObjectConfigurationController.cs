using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiController]
[ApiVersion("2.0")]
public class ObjectConfigurationController : ApiController
{
    private readonly IObjectConfigurationContract _objectConfigurationSystem;
    private readonly IObjectInfoContract _objectInfoSystem;

    public ObjectConfigurationController(IObjectConfigurationContract objectConfigurationSystem,
        IObjectInfoContract objectInfoSystem)
    {
        _objectConfigurationSystem = objectConfigurationSystem;
        _objectInfoSystem = objectInfoSystem;
    }

    /// <summary>
    /// Возвращает конфигурацию
    /// </summary>
    /// <param name="inParams"> Вариант использования. Возможные значения: 
    /// iplObjectConfigurations.NoAttributes (1) - получить только идентификаторы вариантов
    /// iplObjectConfigurations.GetAttributes (2) - получить также информацию об атрибутах ConfigName и IsBasic
    /// Модель: [int]</param>
    /// <returns> id - идентификатор варианта
    /// Модель {[VariantId: int], [VariantVPath: string], [VariantString: string], [ConfigName: string], [IsBasic: short]}</returns>
    [HttpGet("get-current-config")]
    public ActionResult<IEnumerable<GetCurrentConfigOutputDto>> GetCurrentConfig(int inParams)
    {
        // The inParams value selects the columns. With 1, only variant ids are filled. With 2,
        // ConfigName and IsBasic are also filled.
        var table = _objectConfigurationSystem.GetCurrentConfig(inParams).ReadToEnumerable<GetCurrentConfigOutputDto>()
            .ToList();
        return Ok(table);
    }

    /// <summary>
    /// Возвращает информацию по объектам проектирования в текущей конфигурации
    /// </summary>
    /// <returns> id - идентификатор вариантов для объектов проектирования в текущей конфигурации
    /// Модель {[VariantId: int], [VersionId: int]}</returns>
    [HttpGet("get-current-config-objects")]
    public ActionResult<IEnumerable<GetCurrentConfigObjectsOutputDto>> GetCurrentConfigObjects(int inParams)
    {
        var table = _objectConfigurationSystem.GetCurrentConfigObjects(inParams).ReadToEnumerable<GetCurrentConfigObjectsOutputDto>().ToList();
        return Ok(table);
    }

    /// <summary> 
    /// Устанавливает варианты в текущей конфигурации
    /// </summary>
    /// <param name="objectParameters">Модель: [string]</param>
    /// Строка идентификаторов вариантов, разделенных запятыми (пример: “234,574,1123”) или пустая строка
    [HttpPost("set-current-config")]
    public ActionResult SetCurrentConfig(SetCurrentConfigInputDto objectParameters)
    {
        // An empty Variants string is allowed and sets no variants.
        _objectConfigurationSystem.SetCurrentConfig(objectParameters.Variants);
        return Ok();
    }

    /// <summary>
    /// Очищает текущую конфигурацию
    /// </summary>
    [HttpPost("clear-current-config")]
    public ActionResult ClearCurrentConfig()
    {
        _objectConfigurationSystem.ClearCurrentConfig();
        return Ok();
    }

    /// <summary>
    /// Удаляет вариант из текущей конфигурации
    /// </summary>
    [HttpDelete("del-config-variant")]
    public ActionResult DelConfigVariant(DelConfigVariantInputDto objectParameters)
    {
        // InParams is cast to int because the contract takes an int.
        _objectConfigurationSystem.DelConfigVariant(objectParameters.ItemId, (int)objectParameters.InParams);
        return Ok();
    }

    /// <summary>
    /// Возвращает объекты проектирования который соответствуют определенной группе изменений
    /// </summary>
    /// <param name="changeGroupId">Идентификатор группы изменений</param>
    /// <returns> id - идентификатор вариантов для объектов проектирования, соответствующих определенной группе изменений
    /// Модель {[ObjectId: int], [VariantId: int], [MainDef: int], [BaseDef: int], [IsBasic: short]}</returns>
    [HttpGet("get-objects-for-change-group")]
    public ActionResult<IEnumerable<GetObjectsForChangeGroupOutputDto>> GetObjectsForChangeGroup(int changeGroupId)
    {
        var table = _objectConfigurationSystem.GetObjectsForChangeGroup(changeGroupId).ReadToEnumerable<GetObjectsForChangeGroupOutputDto>().ToList();
        return Ok(table);
    }

    /// <summary>
    /// Добавляет объект проектирования в конфигурацию
    /// </summary>
    [HttpPost("set-change-group-for-obj")]
    public ActionResult SetChangeGroupForObj(SetChangeGroupForObjInputDto objectParameters)
    {
        _objectConfigurationSystem.SetChangeGroupForObj(objectParameters.VersionId,
            objectParameters.ChangeGroupId,
            objectParameters.IsBasic);
        return Ok();
    }

    /// <summary>
    /// Удаляет объект проектирования из конфигурации
    /// </summary>
    [HttpDelete("drop-change-group-for-obj")]
    public ActionResult DropChangeGroupForObj(DropChangeGroupForObjInputDto objectParameters)
    {
        _objectConfigurationSystem.DropChangeGroupForObj(objectParameters.VersionId, objectParameters.ChangeGroupId);
        return Ok();
    }

    /// <summary>
    /// Строки связей графа состава к которым относятся варианты (используется в технологии "Варианты конфигурирования")
    /// </summary>
    /// <param name="linkId">Идентификатор строки связи графа состава</param>
    /// <returns> 
    /// Идентификаторы вариантов {[VariantId: int]}</returns>
    [HttpGet("get-variants-for-link")]
    public ActionResult<IEnumerable<GetVariantsForLinkOutputDto>> GetVariantsForLink(int linkId)
    {
        var table = _objectConfigurationSystem.GetVariantsForLink(linkId).ReadToEnumerable<GetVariantsForLinkOutputDto>().ToList();
        return Ok(table);
    }

    /// <summary> 
    /// Устанавливает способ использования текущей конфигурации для работы с графом состава
    /// </summary>
    /// <param name="objectParameters">Модель: [bool]</param>
    /// Признак useCurrentConfig: 
    /// true - текущая конфигурация используется; 
    /// false - текущая конфигурация НЕ используется
    [HttpPost("use-current-config")]
    public ActionResult UseCurrentConfig(UseCurrentConfigInputDto objectParameters)
    {
        _objectConfigurationSystem.UseCurrentConfig(objectParameters.UseCurrentConfig);
        return Ok();
    }

    /// <summary>
    /// Возвращает набор объектов проектирования для заданной строки идентификаторов вариантов  
    /// </summary>
    /// <param name="variantsIds">Строка идентификаторов вариантов: “234,574,1123”</param>
    [HttpGet("get-objects-for-variants")]
    public ActionResult<IEnumerable<GetObjectsForVariantsOutputDto>> GetObjectsForVariants(string variantsIds)
    {
        // variantsIds is passed on unchanged as a comma-separated list, for example
        // "234,574,1123".
        var table = _objectConfigurationSystem.GetObjectsForVariants(variantsIds).ReadToEnumerable<GetObjectsForVariantsOutputDto>().ToList();
        return Ok(table);
    }

    /// <summary> 
    /// Возвращает true, если текущая конфигурация используется для работы с графом состава или false
    /// - в противном случае
    /// </summary>
    /// <returns> 
    /// Признак useCurrentConfig: 
    /// [true] - текущая конфигурация используется; 
    /// [false] - текущая конфигурация НЕ используется
    /// </returns>
    [HttpGet("is-use-current-config")]
    public ActionResult<bool> IsUseCurrentConfig()
    {
        // The contract exposes this value as a non-bool type, so it is cast to bool for the
        // response.
        return Ok((bool)_objectConfigurationSystem.IsUseCurrentConfig);
    }

    /// <summary>
    /// Возвращает список конфигураций, созданных в объекте проектирования
    /// </summary>
    /// <param name="versionId">Id объекта проектирования</param>
    /// <returns> Список объектов конфигурации {[ConfigId: int], [VersionId: int], [ConfigName: string], [InsUserId: int], [InsDate: dateTime]} </returns>
    [HttpGet("get-object-config-list")]
    public ActionResult<IEnumerable<GetObjectConfigListOutputDto>> GetObjectConfigList(int versionId)
    {
        var table = _objectConfigurationSystem.GetObjectConfigList(versionId).ReadToEnumerable<GetObjectConfigListOutputDto>()
            .ToList();
        return Ok(table);
    }

    /// <summary> 
    /// Создает новый объект конфигурации
    /// </summary>
    /// <param name="objectParameters">Модель: [int], [string], [string]</param>
    /// <returns> Id нового объекта конфигурации</returns>
    [HttpPost("create-object-config")]
    public ActionResult<int> CreateObjectConfig(CreateObjectConfigInputDto objectParameters)
    {
        var result = _objectConfigurationSystem.CreateObjectConfig(
            objectParameters.VersionId,
            objectParameters.ConfigName,
            objectParameters.VariantsIds);
        // The new configuration id is cast to int to match the declared response type.
        return Ok((int)result);
    }

    /// <summary>
    /// Удаляет объект конфигурации
    /// </summary>
    /// <param name="objectParameters">Модель: [int]</param>
    [HttpDelete("drop-object-config")]
    public ActionResult DropObjectConfig(DropObjectConfigInputDto objectParameters)
    {
        _objectConfigurationSystem.DropObjectConfig(objectParameters.ConfigId);
        return Ok();
    }

    /// <summary>
    /// Переименовывает объекта конфигурации
    /// </summary>
    [HttpPut("rename-object-config")]
    public ActionResult RenameObjectConfig(RenameObjectConfigInputDto objectParameters)
    {
        _objectConfigurationSystem.RenameObjectConfig(objectParameters.ConfigId, objectParameters.NewConfigName);
        return Ok();
    }

    /// <summary>
    /// Возвращает объекты конфигурации
    /// </summary>
    /// <returns>Модель: {[ConfigId: int], [ConfigName: string], [InsUserId: int], [InsDate: dateTime], [VariantId: int], [VariantVPath: string], [VariantString: string], [IsBasic: short]}</returns>
    [HttpGet("get-object-config")]
    public ActionResult<IEnumerable<GetObjectConfigOutputDto>> GetObjectConfig(int configId)
    {
        var table = _objectConfigurationSystem.GetObjectConfig(configId).ReadToEnumerable<GetObjectConfigOutputDto>()
            .ToList();
        return Ok(table);
    }

    /// <summary> 
    /// Использует конфигурацию объекта в качестве текущей
    /// </summary>
    /// <param name="objectParameters">Модель: [int]</param>
    [HttpPost("object-config-to-current-config")]
    public ActionResult ObjectConfigToCurrentConfig(ObjectConfigToCurrentConfigInputDto objectParameters)
    {
        // The current configuration is not cleared first, so the stored variants are added to it.
        // Use update-current-config-from-config to clear first.
        _objectConfigurationSystem.ObjectConfigToCurrentConfig(objectParameters.ConfigId);
        return Ok();
    }

    /// <summary> 
    /// Сохраняет текущую конфигурацию как объект конфигурации
    /// </summary>
    /// <param name="objectParameters">Модель: [int]</param>
    [HttpPost("current-config-to-object-config")]
    public ActionResult CurrentConfigToObjectConfig(CurrentConfigToObjectConfigInputDto objectParameters)
    {
        // Overwrites the stored configuration ConfigId with the user's current configuration.
        // Nothing is cleared or restored here.
        _objectConfigurationSystem.CurrentConfigToObjectConfig(objectParameters.ConfigId);
        return Ok();
    }

    /// <summary>
    /// Возвращает перечень изменяемых объектов с указанием их статуса и способа использования
    /// </summary>
    /// <returns>Модель: {[VariantId: int], [SecObjectId: int], [Design: bool], [FromTop: bool], [FromNewTop: bool], [FromFold: bool], [FromNewFold: bool], [FromSourceFold: bool]}</returns>
    [HttpGet("get-configurable-objects")]
    public ActionResult<IEnumerable<GetConfigurableObjectsOutputDto>> GetConfigurableObjects(int configId,
        int versionId,
        int level)
    {
        // The stored configuration is applied by making it current for the duration of the query,
        // so the user's own configuration is saved first.
        var currentConfig = GetCurrentConfig();
        List<GetConfigurableObjectsOutputDto> table;
        try
        {
            ClearAndSetObjectConfigToCurrentConfig(configId);
            // ToList runs the query while the stored configuration is still current. A deferred
            // sequence would be read only after the restore below, under the user's configuration.
            table = _objectConfigurationSystem.GetConfigurableObjects(versionId, level).ReadToEnumerable<GetConfigurableObjectsOutputDto>().ToList();
        }
        finally
        {
            // The restore comes after the results are read and before returning. Every later request
            // from this user depends on getting their own configuration back.
            ClearAndSetCurrentConfig(currentConfig);
        }
        return Ok(table);
    }

    /// <summary> 
    /// Создает новую группу изменений в рамках указанного объекта проектирования
    /// </summary>
    /// <param name="item">Модель: [long]</param>
    /// <returns> Id группы изменений</returns>
    [HttpPost("new-change-group")]
    public ActionResult<int> NewChangeGroup(NewChangeGroupInputDto item)
    {
        var result = _objectConfigurationSystem.NewChangeGroup(item.VersionId);
        // The contract result is cast to int, so ids beyond the int range cannot be returned here.
        return Ok((int)result);
    }

    /// <summary> 
    /// Создает новую группу изменений в рамках указанного объекта проектирования
    /// </summary>
    /// <param name="objectParameters">Модель: [long], [string], [int]</param>
    /// <returns> Id группы изменений</returns>
    [HttpPost("new-change-group-2")]
    public ActionResult<int> NewChangeGroup2(NewChangeGroup2InputDto objectParameters)
    {
        // GroupType is passed to the contract as an int.
        var result = _objectConfigurationSystem.NewChangeGroup2(
            objectParameters.VersionId,
            objectParameters.ChangeGroupName,
            (int)objectParameters.GroupType
        );
        return Ok((int)result);
    }

    /// <summary> 
    /// Создает новый вариант изменений (применяется при создании по объекту конфигурации)
    /// </summary>
    /// <param name="item">Модель: [long], [long]</param>
    /// <returns> Id варианта изменений</returns>
    [HttpPost("new-change-variant")]
    public ActionResult<int> NewChangeVariant(NewChangeVariantInputDto item)
    {
        var result = _objectConfigurationSystem.NewChangeVariant(item.ChangeGroupId, item.LinkFirstVariantId);
        return Ok((int)result);
    }

    /// <summary>
    /// Создает новый вариант изменений (применяется при создании по объекту конфигурации)
    /// </summary>
    /// <param name="objectParameters">Модель: [long], [string], [long], [bool]</param>
    /// <returns> Id варианта изменений</returns>
    [HttpPost("new-change-variant-2")]
    public ActionResult<int> NewChangeVariant2(NewChangeVariant2InputDto objectParameters)
    {
        var result = _objectConfigurationSystem.NewChangeVariant2(
            objectParameters.ChangeGroupId,
            objectParameters.ChangeVariantName,
            objectParameters.LinkFirstVariantId,
            objectParameters.IsBasic
        );
        return Ok((int)result);
    }

    /// <summary>
    /// Изменяет или удаляет группу изменений в рамках указанного объекта проектирования
    /// </summary>
    /// <param name="item">Модель: [long], [string], [bool]</param>
    [HttpPut("up-change-group")]
    public ActionResult UpChangeGroup(UpChangeGroupInputDto item)
    {
        // The Delete flag makes this call remove the group instead of renaming it.
        _objectConfigurationSystem.UpChangeGroup(item.ChangeGroupId, item.NewName, item.Delete);
        return Ok();
    }

    /// <summary>
    /// Изменяет или удаляет группу изменений в рамках указанного объекта проектирования
    /// </summary>
    /// <param name="objectParameters">Модель: [long], [string], [bool], [bool]</param>
    [HttpPut("up-change-group-2")]
    public ActionResult UpChangeGroup2(UpChangeGroup2InputDto objectParameters)
    {
        // Same as UpChangeGroup, but the group type can also be changed.
        _objectConfigurationSystem.UpChangeGroup2(
            objectParameters.ChangeGroupId,
            objectParameters.NewName,
            (int)objectParameters.GroupType,
            objectParameters.Delete
        );
        return Ok();
    }

    /// <summary>
    /// Изменяет вариант изменений
    /// </summary>
    /// <param name="item">Модель: [long], [string], [bool], [bool]</param>
    [HttpPut("up-change-variant")]
    public ActionResult UpChangeVariant(UpChangeVariantInputDto item)
    {
        // The Delete flag makes this call remove the variant instead of updating it.
        _objectConfigurationSystem.UpChangeVariant(
            item.ChangeVariantId,
            item.NewName,
            item.IsBasic,
            item.Delete
        );
        return Ok();
    }

    /// <summary>
    /// Изменяет вариант изменений
    /// </summary>
    /// <param name="objectParameters">Модель: [long], [string], [bool], [bool]</param>
    [HttpPut("up-change-variant-2")]
    public ActionResult UpChangeVariant2(UpChangeVariant2InputDto objectParameters)
    {
        _objectConfigurationSystem.UpChangeVariant2(
            objectParameters.ChangeVariantId,
            objectParameters.NewName,
            objectParameters.IsBasic,
            objectParameters.Delete
        );
        return Ok();
    }

    /// <summary>
    /// Добавляет связь в вариант изменения
    /// </summary>
    /// <param name="objectParameters">Модель: [long], [int]</param>
    [HttpPost("add-member-to-change-variant")]
    public ActionResult AddMemberToChangeVariant(AddMemberToChangeVariantInputDto objectParameters)
    {
        _objectConfigurationSystem.AddMemberToChangeVariant(
            objectParameters.ChangeVariantId,
            objectParameters.LinkId);
        return Ok();
    }

    /// <summary>
    /// Удаляет связь из варианта изменения
    /// </summary>
    /// <param name="objectParameters">Модель: [long], [int]</param>
    [HttpDelete("cut-member-from-change-variant")]
    public ActionResult CutMemberFromChangeVariant(CutMemberFromChangeVariantInputDto objectParameters)
    {
        _objectConfigurationSystem.CutMemberFromChangeVariant(
            objectParameters.ChangeVariantId, 
            objectParameters.LinkId);
        return Ok();
    }

    /// <summary>
    /// Возвращает детальный состав заданной группы изменений
    /// </summary>
    /// <param name="changeGroupId">Идентификатор группы изменений</param>
    /// <returns>Модель: {[ChangeVariantId: int], [ChangeVariantName: string], [MainLinkId: int], [ComponentTag: string], [BaseLinkId: int], [ComponentTag: string]}</returns>
    [HttpGet("get-change-variants")]
    public ActionResult<IEnumerable<GetChangeVariantsOutputDto>> GetChangeVariants(int changeGroupId)
    {
        var table = _objectConfigurationSystem.GetChangeVariants(changeGroupId).ReadToEnumerable<GetChangeVariantsOutputDto>().ToList();
        return Ok(table);
    }

    /// <summary>
    /// Возвращает информацию об объекте проектирования в определенной конфигурации
    /// </summary>
    /// <param name="typeName">Тип проектирования, в котором необходимо провести поиск</param>
    /// <param name="productName">Обозначение объекта проектирования</param>
    /// <param name="versionNumber">Исполнение объекта проектирования</param>
    /// <param name="idVersion">Идентификатор объекта проектирования (если IdVersion задан, остальные параметры не используются)</param>
    /// <param name="configId">Идентификатор конфигурации</param>
    /// <returns>Модель: {[VersionId: int], [ProductId: int], [VersionTag: string], [TypeId: int], [TypeTag: string], [InsUserId: int], [InsDate: dateTime], [InsComment: string], [LockUserId: int], [LockDate: dateTime], [LockComment: string], [LastVersion: short], [DocVersionNumber: string], [DocVersionDate: dateTime], [OCCasheUpDate: dateTime], [VersionNo: int], [VersionState: int]}</returns>
    [HttpGet("get-object-config-by-id")]
    [ProducesResponseType(typeof(IEnumerable<GetInfoAboutVersionMode20OutputDto>), StatusCodes.Status200OK)]
    public ActionResult<IEnumerable<GetInfoAboutVersionMode20OutputDto>> GetObjectConfigById(string typeName,
        string productName,
        string versionNumber,
        int idVersion,
        int configId)
    {
        // Same swap as in GetConfigurableObjects. GetInfoAboutVersion has no configuration
        // parameter, so the configuration is chosen by making it current.
        var currentConfig = GetCurrentConfig();
        List<GetInfoAboutVersionMode20OutputDto> table;
        try
        {
            ClearAndSetObjectConfigToCurrentConfig(configId);
            // Mode 20 matches the GetInfoAboutVersionMode20OutputDto row shape.
            table = _objectInfoSystem
                .GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 20)
                .ReadToEnumerable<GetInfoAboutVersionMode20OutputDto>()
                .ToList();
        }
        finally
        {
            ClearAndSetCurrentConfig(currentConfig);
        }
        return Ok(table);
    }

    /// <summary>
    /// Обновляет атрибуты состава заданной конфигурации
    /// </summary>
    [HttpPut("update-object-config")]
    public ActionResult UpdateObjectConfig(UpdateObjectConfigInputDto objectParams)
    {
        // This rebuilds the stored configuration through the current one, so the user's
        // configuration is saved first and restored at the end.
        var currentConfig = GetCurrentConfig();
        _objectConfigurationSystem.ClearCurrentConfig();
        // With a full update, the stored configuration becomes exactly objectParams.Variants.
        // Otherwise its stored variants are loaded first, and Variants are set on top of them.
        if (!objectParams.IsFullUpdate)
        {
            _objectConfigurationSystem.ObjectConfigToCurrentConfig(objectParams.ConfigId);
        }
        _objectConfigurationSystem.SetCurrentConfig(objectParams.Variants);
        // Writes the built set back into the stored configuration. This must happen before the
        // restore, which overwrites the current configuration.
        _objectConfigurationSystem.CurrentConfigToObjectConfig(objectParams.ConfigId);
        ClearAndSetCurrentConfig(currentConfig);
        return Ok();
    }

    /// <summary>
    /// Устанавливает атрибуты заданной конфигурации в текущую конфигурацию
    /// </summary>
    [HttpPut("update-current-config-from-config")]
    public ActionResult UpdateCurrentConfigFromConfig(UpdateCurrentConfigFromConfigInputDto objectParams)
    {
        // Without the clear, the stored configuration's variants are added to whatever is already
        // current.
        if (objectParams.ClearCurrentConfig)
        {
            _objectConfigurationSystem.ClearCurrentConfig();
        }

        _objectConfigurationSystem.ObjectConfigToCurrentConfig(objectParams.ConfigId);
        return Ok();
    }

    /// <summary>
    /// Удаляет вариант из заданной конфигурации
    /// </summary>
    [HttpDelete("del-variant-from-config")]
    public ActionResult DelVariantFromConfig(DelVariantFromConfigInputDto objectParams)
    {
        // A variant can only be deleted from the current configuration. So the stored
        // configuration is made current, edited, saved back, and then the user's configuration is
        // restored.
        var currentConfig = GetCurrentConfig();
        ClearAndSetObjectConfigToCurrentConfig(objectParams.ConfigId);
        // Here InParams has the same meaning as in DelConfigVariant.
        _objectConfigurationSystem.DelConfigVariant(objectParams.ItemId, (int)objectParams.InParams);
        // Saving must come before the restore, or the deletion is lost with the temporary
        // configuration.
        _objectConfigurationSystem.CurrentConfigToObjectConfig(objectParams.ConfigId);
        ClearAndSetCurrentConfig(currentConfig);
        return Ok();
    }

    /// <summary>
    /// Возвращает конфигурацию по идентификатору
    /// </summary>
    /// <param name="configId">Идентификатор конфигурации</param>
    /// <param name="inParams">Вариант использования. Возможные значения:
    /// iplObjectConfigurations.NoAttributes (1) - получить только идентификаторы вариантов; 
    /// iplObjectConfigurations.GetAttributes (2) - получить также информацию об атрибутах ConfigName и IsBasic</param>
    /// <returns>Id - идентификатор варианта
    /// {[VariantId: int], [VariantVPath: string], [VariantString: string], [ConfigName: string], [IsBasic: short]}</returns>
    [HttpGet("get-config-by-id")]
    [ProducesResponseType(typeof(IEnumerable<GetCurrentConfigOutputDto>), StatusCodes.Status200OK)]
    public ActionResult<IEnumerable<GetCurrentConfigOutputDto>> GetConfigById(int configId, int inParams)
    {
        var currentConfig = GetCurrentConfig();
        ClearAndSetObjectConfigToCurrentConfig(configId);
        var table = _objectConfigurationSystem.GetCurrentConfig(inParams).ReadToEnumerable<GetCurrentConfigOutputDto>()
            .ToList();
        ClearAndSetCurrentConfig(currentConfig);
        return Ok(table);
    }

    /// <summary>
    /// Очищает указанную конфигурацию
    /// </summary>
    [HttpPut("clear-config-by-id")]
    public ActionResult ClearConfigById(ClearConfigByIdInputDto objectParams)
    {
        // Saving an empty current configuration into the stored one is what empties it.
        var currentConfig = GetCurrentConfig();
        _objectConfigurationSystem.ClearCurrentConfig();
        _objectConfigurationSystem.CurrentConfigToObjectConfig(objectParams.ConfigId);
        // No clear is needed before this restore, because the current configuration is already
        // empty after the save.
        _objectConfigurationSystem.SetCurrentConfig(currentConfig);
        return Ok();
    }
    
    /// <summary>
    /// Takes a snapshot of the current configuration as a comma-separated list of variant ids, the
    /// form SetCurrentConfig accepts. The swapping endpoints use it to put the user's configuration
    /// back afterwards.
    /// </summary>
    private string GetCurrentConfig()
    {
        // Mode 0 is passed because only VariantId is read from the rows.
        var table = _objectConfigurationSystem.GetCurrentConfig(0).ReadToEnumerable<GetCurrentConfigOutputDto>();
        // Each id is appended with a trailing comma, then the last comma is trimmed. For example,
        // variants 234, 574 and 1123 give "234,574,1123". An empty configuration gives an empty
        // string, which SetCurrentConfig accepts as "no variants".
        string currentConfig = table.Aggregate(new StringBuilder(), (builder, dto) => builder.Append($"{dto.VariantId},")).ToString().TrimEnd(',');
        return currentConfig;
    }

    /// <summary>
    /// Loads a stored configuration as the current one. The clear comes first so that the stored
    /// variants replace the current set instead of being added to it.
    /// </summary>
    private void ClearAndSetObjectConfigToCurrentConfig(int configId)
    {
        _objectConfigurationSystem.ClearCurrentConfig();
        _objectConfigurationSystem.ObjectConfigToCurrentConfig(configId);
    }
    
    /// <summary>
    /// Restores a snapshot from GetCurrentConfig. The clear comes first so that variants from the
    /// temporary configuration do not stay mixed into the restored one.
    /// </summary>
    private void ClearAndSetCurrentConfig(string variants)
    {
        _objectConfigurationSystem.ClearCurrentConfig();
        _objectConfigurationSystem.SetCurrentConfig(variants);
    }
}
