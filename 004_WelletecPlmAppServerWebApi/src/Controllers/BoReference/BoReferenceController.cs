using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.BoReference;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.BoReference;

/// <summary>
/// This controller serves only version 1.0, on the unversioned route api/BoReference. The contract
/// field is protected so the versioned subclass calls the same instance. The actions return plain
/// values instead of ActionResult, so none of them produces 404 or 400 itself. GetProductFromBO is
/// marked obsolete in favour of PreviewBoObject and PreviewBoObjectForVersion.
/// </summary>
[Tags("BoReference")]
[Route("api/BoReference")]
[ApiVersion("1.0")]
public class BoReferenceControllerV1(IBoReferenceContract boReferenceSystem) : ApiController
{
    /// <summary>
    /// Контракт (интерфейс) справочной базы
    /// </summary>
    protected readonly IBoReferenceContract BoReference = boReferenceSystem;

    /// <summary>
    /// Метод осуществляет преобразование указанного значения из одной единицы измерения в другую.
    /// </summary>
    [TestCoverage(ApiVersions.V1_0, ApiVersions.V2_0, ApiVersions.V3_0)]
    [HttpPost("converse-value")]
    public double ConverseValue([FromBody] ConverseValueInputDto objectParams) =>
        (double)BoReference.ConverseValue(objectParams.Value, objectParams.IdUnit, objectParams.IdNewUnit);

    /// <summary>
    /// Метод возвращает список единиц измерения с их численным отношением к базовой.
    /// </summary>
    [TestCoverage(ApiVersions.V1_0, ApiVersions.V2_0, ApiVersions.V3_0)]
    [HttpGet("get-m-unit-list")]
    public IEnumerable<GetMUnitListOutputDto> GetMUnitList(string idMeasure) =>
        BoReference.GetMUnitList(idMeasure).ReadToEnumerable<GetMUnitListOutputDto>();

    /// <summary>
    /// Запускает процедуру синхронизации данных со справочной базой по указанному справочному объекту.
    /// </summary>
    [HttpPost("sync-bo-data")]
    public string SyncBOData([FromBody] SyncBODataInputDto objectParams) =>
        (string)BoReference.SyncBOData(objectParams.TypeName, objectParams.ProductName, objectParams.VersionNumber, objectParams.IdVersion, objectParams.Params);

    /// <summary>
    /// Получает данные справочного объекта
    /// </summary>
    [TestCoverage(ApiVersions.V1_0, ApiVersions.V2_0, ApiVersions.V3_0)]
    [IgnoreApiExceptVersionTo(ApiVersions.V3_0)]
    [IgnoreApiExceptVersionTo(ApiVersions.V2_0)]
    [IgnoreApiExceptVersionTo(ApiVersions.V1_0)]
    [Obsolete("Метод API устарел. Функциональность получения данных справочных объектов реализована в методах PreviewBoObject, PreviewBoObjectForVersion")]
    [HttpGet("get-product-from-bo")]
    public string GetProductFromBO(string typeName, string location) =>
        (string)BoReference.GetProductFromBO(typeName, location);

    /// <summary>
    /// Получает данные справочного объекта
    /// </summary>
    [TestCoverage(ApiVersions.V1_0, ApiVersions.V2_0, ApiVersions.V3_0)]
    [HttpGet("preview-bo-object")]
    public string PreviewBoObject(string typeName, string location) =>
        BoReference.PreviewBoObject(typeName, location);


    /// <summary>
    /// Получает версии указанного справочного объекта
    /// </summary>
    [TestCoverage(ApiVersions.V1_0, ApiVersions.V2_0, ApiVersions.V3_0)]
    [HttpGet("get-bo-versions")]
    public IEnumerable<GetBOVersionsOutputDto> GetBOVersions(string typeName, string location) =>
        BoReference.GetBOVersions(typeName, location).ReadToEnumerable<GetBOVersionsOutputDto>();
}

/// <summary>
/// This controller inherits every V1 action and serves it on api/v{version}/BoReference for
/// versions 2.0 to 5.0. Actions declared here carry MapToApiVersion, so they exist only in 4.0 and
/// 5.0, and RemoveLoodsmanDocuments only in 5.0. A new action added without that attribute would
/// also appear in 2.0 and 3.0.
/// </summary>
[Tags("BoReference")]
[Route("api/v{version:apiVersion}/BoReference")]
[ApiVersion("2.0")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
public sealed class BoReferenceControllerV2(IBoReferenceContract boReferenceSystem)
    : BoReferenceControllerV1(boReferenceSystem)
{
    /// <summary>
    /// Получает данные справочного объекта для указанного источника
    /// </summary>
    [MapToApiVersion(ApiVersions.V4_0)]
    [MapToApiVersion(ApiVersions.V5_0)]
    [HttpGet("preview-bo-object-for-version")]
    public ActionResult<string> PreviewBoObjectForVersion(string typeName, string location, int versionId) =>
        BoReference.PreviewBoObjectForVersion(typeName, location, versionId);

    /// <summary>
    /// Получает данные справочного объекта polynom
    /// </summary>
    [MapToApiVersion(ApiVersions.V4_0)]
    [MapToApiVersion(ApiVersions.V5_0)]
    [HttpGet("preview-bo-object-from-polynom")]
    public ActionResult<string> PreviewBoObjectFromPolynom(string typeName, string location) =>
        BoReference.PreviewBoObjectFromPolynom(typeName, location);

    /// <summary>
    /// Метод позволяет связать PLM-версию со справочной базой.
    /// </summary>
    [MapToApiVersion(ApiVersions.V4_0)]
    [MapToApiVersion(ApiVersions.V5_0)]
    [HttpPost("reference-bo-version")]
    public IActionResult ReferenceBOVersion([FromBody] ReferenceBOVersionInputDto objectParams)
    {
        // The contract call returns no value. A 200 with an empty body only means the call
        // completed without throwing.
        BoReference.ReferenceBOVersion(objectParams.VersionId, objectParams.BoTypeBindingRuleId,
            objectParams.ObjectLocation);
        return Ok();
    }

    /// <summary>
    /// Возвращает значение независимого атрибута справочной базы
    /// </summary>
    [MapToApiVersion(ApiVersions.V4_0)]
    [MapToApiVersion(ApiVersions.V5_0)]
    [HttpGet("get-independent-attribute")]
    public ActionResult<string> GetIndependentAttr(string typeName, string attrName, string location) =>
        BoReference.GetIndependentAttr(typeName, attrName, location);

    /// <summary>
    /// Возвращает значение независимого атрибута справочной базы со ссылочным типом нового объекта
    /// </summary>
    [MapToApiVersion(ApiVersions.V4_0)]
    [MapToApiVersion(ApiVersions.V5_0)]
    [HttpGet("get-independent-link-attribute")]
    public ActionResult<string> GetIndependentLinkAttr(string typeName, string attrName, string location) =>
        BoReference.GetIndependentLinkAttr(typeName, attrName, location);

    /// <summary>
    /// Отправка документов в справочную базу данных Loodsman
    /// </summary>
    [MapToApiVersion(ApiVersions.V4_0)]
    [MapToApiVersion(ApiVersions.V5_0)]
    [HttpPost("send-loodsman-documents")]
    public ActionResult<bool> SendLoodsmanDocuments(int versionId) =>
        BoReference.SendLoodsmanDocuments(versionId);

    /// <summary>
    /// Удаление документов из справочной базы данных Loodsman
    /// </summary>
    [MapToApiVersion(ApiVersions.V5_0)]
    [HttpPost("remove-loodsman-documents")]
    public ActionResult<bool> RemoveLoodsmanDocuments(int versionId) =>
        BoReference.RemoveLoodsmanDocuments(versionId);
}
