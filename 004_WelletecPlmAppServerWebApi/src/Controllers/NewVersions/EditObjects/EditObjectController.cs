using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Controllers.NewVersions.EditObjects.InsertObjects;
using Welletec.Plm.AppServer.WebApi.Controllers.NewVersions.EditObjects.UpdateAttribute;
using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using S = Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions.EditObjects;

/// <summary>
/// Контроллер для работы с объектами.
/// </summary>
[Route(@"api/v{version:apiVersion}/[controller]")]
[ApiVersion("2.0")]
[ApiVersion("3.0")]
public sealed class EditObjectController : S.EditObjectController
{
    /// <summary>
    /// Конструктор контроллера для работы с объектами.
    /// </summary>
    /// <param name="editObjectSystem">Экземпляр класса с реализацией интерфейса для работы с объектами.</param>
    /// <param name="objectInfoSystem">Экземпляр класса с реализацией интерфейса методов для работы с объектами.</param>
    public EditObjectController(
        IEditObjectContract editObjectSystem,
        IObjectInfoContract objectInfoSystem)
        : base(editObjectSystem, objectInfoSystem)
    {
    }

    /// <summary>
    /// Метод для установки спецификации версии объекта.
    /// </summary>
    /// <param name="objectParams">Параметры для метода.</param>
    /// <returns>Статус выполнения.</returns>
    [HttpPost(@"set-version-spec-info")]
    public IActionResult SetVersionSpecInfo([FromBody] SetVersionSpecInfoInputDto objectParams)
    {
        // A missing SpecInfo is stored as zero bytes instead of being passed on as null, so the
        // spec is cleared rather than rejected. The same rule holds for the three spec endpoints
        // below.
        var specInfo = Encoding.UTF8.GetBytes(objectParams.SpecInfo ?? string.Empty);
        _editObjectSystem.SetVersionSpecInfo(objectParams.Consumer, objectParams.VersionId, specInfo);

        return Ok();
    }

    /// <summary>
    /// Метод для установки спецификации связи объектов.
    /// </summary>
    /// <param name="objectParams">Параметры для метода.</param>
    /// <returns>Статус выполнения.</returns>
    [HttpPost(@"set-link-spec-info")]
    public IActionResult SetLinkSpecInfo([FromBody] SetLinkSpecInfoInputDto objectParams)
    {
        var specInfo = Encoding.UTF8.GetBytes(objectParams.SpecInfo ?? string.Empty);
        _editObjectSystem.SetLinkSpecInfo(objectParams.Consumer, objectParams.LinkId, specInfo);

        return Ok();
    }

    /// <summary>
    /// Метод для установки основной спецификации объекта по ID.
    /// </summary>
    /// <param name="objectParams">Параметры для метода.</param>
    /// <returns>Статус выполнения.</returns>
    [HttpPost(@"set-main-spec-info-by-id")]
    public IActionResult SetMainSpecInfoById([FromBody] SetMainSpecInfoByIdInputDto objectParams)
    {
        var specInfo = Encoding.UTF8.GetBytes(objectParams.SpecInfo ?? string.Empty);
        _editObjectSystem.SetMainSpecInfoById(objectParams.Consumer, objectParams.MainId, specInfo);

        return Ok();
    }

    /// <summary>
    /// Метод для установки основной спецификации объекта по ID типа и значению ключевого атрибута.
    /// </summary>
    /// <param name="objectParams">Параметры для метода.</param>
    /// <returns>Статус выполнения.</returns>
    [HttpPost(@"set-main-spec-info-by-type-id-and-key-attr")]
    public IActionResult SetMainSpecInfoByTypeIdAndKeyAttr([FromBody] SetMainSpecInfoByTypeIdAndKeyAttrInputDto objectParams)
    {
        var specInfo = Encoding.UTF8.GetBytes(objectParams.SpecInfo ?? string.Empty);
        _editObjectSystem.SetMainSpecInfoByTypeIdAndKeyAttr(objectParams.Consumer, objectParams.TypeId, objectParams.KeyAttr, specInfo);

        return Ok();
    }

    /// <summary>
    /// Метод для создания нового объекта.
    /// </summary>
    /// <param name="objectParams">Параметры для метода.</param>
    /// <returns>Результат выполнения операции.</returns>
    [HttpPost(@"new-objects")]
    [ProducesResponseType(typeof(IEnumerable<NewObjectGroupDto>), 200)]
    public ActionResult<IEnumerable<NewObjectGroupDto>> NewObjects(NewObjectsInputDto objectParams)
    {
        // Objects are created one at a time in request order, and ToList forces every creation
        // before the response is built. There is no rollback: if one call throws, objects already
        // created stay in place. A null IsProject counts as a project, and only an explicit false
        // sends 0.
        var result = objectParams.ObjectsData.Select(op => new NewObjectGroupDto
        {
            TypeName = op.TypeName,
            ProductName = op.KeyAttribute,
            VersionId = (int)_editObjectSystem.NewObject(op.TypeName, op.StateName, op.KeyAttribute, op.IsProject != false ? 1 : 0)
        }).ToList();

        return Ok(result);
    }

    /// <summary>
    /// Метод для добавления объекта.
    /// </summary>
    /// <param name="objectsParams">Параметры для метода.</param>
    /// <returns>Результат выполнения операции.</returns>
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(IEnumerable<InsertObjectsOutputDto>), 200)]
    [ProducesResponseType(typeof(string), 400)]
    [HttpPost(@"insert-objects")]
    public ActionResult<IEnumerable<InsertObjectsOutputDto>> InsertObjects(IEnumerable<InsertObjectsInputDto> objectsParams)
    {
        // The whole batch is validated before anything is written; one invalid item rejects the
        // request with 400 and no objects are created.
        var objects = InsertObjectsService.Create(objectsParams);
        if (objects.IsFailure)
        {
            return BadRequest(objects.Error);
        }

        // The order of these steps matters. Objects are created first, and their returned
        // identifiers are merged back through UpdateObjectsBy. Only after that can the link
        // components be prepared, because the links refer to the new objects.
        var objectsComponents = objects.Value.PrepareComponentsForNewObject2();

        var newObjectsDao = _editObjectSystem.NewObject2(objectsComponents)
                                             .ReadToEnumerable<NewObject2Dao>();
        objects.Value.UpdateObjectsBy(newObjectsDao);

        var objectsLinkComponents = objects.Value.PrepareComponentsForAddLinks();

        // The link results are merged into the same object set, so the output DTOs carry the
        // outcome of both the create step and the link step.
        var objectsLinkDao = _editObjectSystem.AddLinks(objectsLinkComponents)
                                              .ReadToEnumerable<AddLinksDao>();
        objects.Value.UpdateObjectsBy(objectsLinkDao);

        var outputObjectsDtos = objects.Value.ConvertToDtos();

        return Ok(outputObjectsDtos);
    }

    /// <summary>
    /// Метод для создания связи между объектами.
    /// </summary>
    /// <param name="objectParams">Параметры для метода.</param>
    /// <returns>Результат выполнения операции.</returns>
    [HttpPost(@"up-links")]
    [ProducesResponseType(typeof(IEnumerable<UpLinkGroupDto>), 200)]
    public ActionResult<IEnumerable<UpLinkGroupDto>> UpLinks(UpLinksInputDto objectParams)
    {
        // Like NewObjects, this calls UpLink once per item in order, with no rollback. The input
        // names are echoed back so the caller can match each returned LinkId to its request item.
        var response = objectParams.ObjectsData.Select(op => new UpLinkGroupDto
        {
            ParentTypeName = op.ParentType,
            ParentProductName = op.ParentProduct,
            ParentVersion = op.ParentVersion,
            ChildTypeName = op.ChildType,
            ChildProductName = op.ChildProduct,
            ChildVersion = op.ChildVersion,
            LinkTypeName = op.LinkType,
            LinkId = (int)_editObjectSystem.UpLink(op.ParentType,
                                                  op.ParentProduct,
                                                  op.ParentVersion,
                                                  op.ChildType,
                                                  op.ChildProduct,
                                                  op.ChildVersion,
                                                  op.LinkId,
                                                  op.MinQuantity,
                                                  op.MaxQuantity,
                                                  op.UnitId,
                                                  op.DelLink,
                                                  op.LinkType)
        })
        .ToList();

        return Ok(response);
    }

    /// <summary>
    /// Метод для установки значения представления большого текстового атрибута.
    /// </summary>
    /// <param name="objectParams">Параметры для метода.</param>
    /// <returns>Результат выполнения операции.</returns>
    [HttpPost(@"set-blob-attr-display-value")]
    public ActionResult SetBlobAttrDisplayValue(SetBlobAttrDisplayValueInputDto objectParams)
    {
        // Despite the name, AttrDisplayName is passed as the display value that is set on the
        // attribute.
        _editObjectSystem.SetAttrDisplayValue(objectParams.ObjectId, objectParams.AttrName, objectParams.AttrDisplayName);

        return Ok();
    }

    /// <summary>
    /// Метод для установки значения представления большого текстового атрибута у связи.
    /// </summary>
    /// <param name="objectParams">Параметры для метода.</param>
    /// <returns>Результат выполнения операции.</returns>
    [HttpPost(@"set-link-blob-attr-display-value")]
    public ActionResult SetLinkBlobAttrDisplayValue(SetLinkBlobAttrDisplayValueInputDto objectParams)
    {
        _editObjectSystem.SetLinkAttrDisplayValue(objectParams.LinkId, objectParams.AttrName, objectParams.AttrDisplayName);

        return Ok();
    }

    /// <summary>
    /// Метод для установки значения атрибута версии/связи по ID версии и имени атрибута/связи версии.
    /// </summary>
    /// <param name="objectsParams">Параметры для метода.</param>
    /// <returns>Результат выполнения операции.</returns>
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(IEnumerable<UpAttrValuesByIdsOutputDto>), 200)]
    [ProducesResponseType(typeof(string), 400)]
    [HttpPost(@"up-attr-values-by-ids")]
    public ActionResult<IEnumerable<UpAttrValuesByIdsOutputDto>> UpAttrValuesByIds(IEnumerable<UpAttrValuesByIdsInputDto> objectsParams)
    {
        // Validation here is all-or-nothing, but after that each row reports its own result: a row
        // with an error code yields IsSuccess false while the other rows may still succeed. The
        // response stays 200 even when some rows fail.
        var objects = UpAttrValuesByIdsService.Create(objectsParams);
        if (objects.IsFailure)
        {
            return BadRequest(objects.Error);
        }

        var objectsComponents = objects.Value.PrepareComponentsForAddAttrValues();

        var addAttrValuesDao = _editObjectSystem.AddAttrValues(objectsComponents)
                                                .ReadToEnumerable<AddAttrValuesDao>()
                                                .Select(item => new UpAttrValuesByIdsOutputDto
                                                {
                                                    IsSuccess = !item.ErrorCode.HasValue,
                                                    ErrorMessage = item.ErrorCode.HasValue
                                                                   ? $"Ошибка {item.ErrorCode}: " +
                                                                   $"{(string.IsNullOrWhiteSpace(item.ErrorMessage) ? "Сообщение об ошибке отсутствует" : item.ErrorMessage)}"
                                                                   : null,
                                                    VersionId = item.VersionId,
                                                    AttributeName = item.AttributeName
                                                })
                                                .ToList();

        return Ok(addAttrValuesDao);
    }
}
