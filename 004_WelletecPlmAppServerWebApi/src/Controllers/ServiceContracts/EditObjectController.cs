/*
 * Exposes versioned HTTP POST endpoints that change objects, versions, links and attribute values.
 * Each action unpacks its JSON body DTO and forwards the fields to the injected edit contract,
 * then returns the contract's id or string or an empty 200. The info contract only turns type,
 * product and version number into a version id before a version is copied or deleted. NewVersionEx
 * and CreateCopy run two steps in order: they create the version, then pass the property lists
 * from that call to CompleteVersionCreation. Both use ConvertFileList to turn file DTOs into copy
 * descriptors, and input problems are raised as PdmException with numeric codes.
 */
using Asp.Versioning;

using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Attributes;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

using FileInfo = Welletec.Plm.AppServer.WebApi.DTO.EditObject.FileInfo;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;

/// <summary>
/// The [controller] token resolves to "EditObject", so actions answer at paths such as
/// api/EditObject/new-link.
/// </summary>
[Route("api/[controller]")]
[ApiController]
[ApiVersion("1.0")]
public class EditObjectController : ApiController
{
	/// <summary>
	/// Assigned only in the constructor; the null! initializer just silences nullable warnings
	/// until then.
	/// </summary>
	private readonly IObjectInfoContract _objectInfoSystem = null!;
	/// <summary>
	/// Protected, unlike the info contract, so derived controllers can call the edit contract
	/// directly.
	/// </summary>
	protected readonly IEditObjectContract _editObjectSystem = null!;

	public EditObjectController(IEditObjectContract editObjectSystem, IObjectInfoContract objectInfoSystem)
	{
		_editObjectSystem = editObjectSystem;
		_objectInfoSystem = objectInfoSystem;
	}

    /// <summary>
    /// Пометка версии объекта как проекта или детали
    /// </summary>
    [TestCoverage]
    [HttpPost("is-project")]
    public IActionResult IsProject([FromBody] IsProjectInputDto objectParams)
    {
        // The contract call returns nothing used here, so the client gets 200 with an empty body.
        _editObjectSystem.IsProject(objectParams.Type, objectParams.Product, objectParams.IsProject);
        return Ok();
    }
    
    /// <summary>
    /// Добавление новой связи между объектами
    /// </summary>
    [TestCoverage]
    [HttpPost("new-link")]
    public int NewLink([FromBody] NewLinkInputDto objectParams)
    {
        // Twelve request fields are passed positionally, parent identifiers first, then child
        // identifiers, quantities, unit and link type; the contract's id is returned unchanged.
        int linkId = _editObjectSystem.NewLink(objectParams.ParentVersionId, objectParams.ParentType, objectParams.ParentProduct,
            objectParams.ParentVersion, objectParams.ChildVersionId, objectParams.ChildType, objectParams.ChildProduct, objectParams.ChildVersion, 
            objectParams.MinQuantity, objectParams.MaxQuantity, objectParams.UnitId, objectParams.LinkType);
        return linkId;
    }
    
    /// <summary>
    /// Создание новой версии объекта c копированием его файлов
    /// </summary>
    [TestCoverage]
    [HttpPost("new-version-ex")]
    public int NewVersionEx([FromBody] NewVersionExInputDto objectParams)
    {
        string type = objectParams.TypeName;
        string product = objectParams.ProductName;
        string versionNumber = objectParams.VersionNumber;
        string state = objectParams.StateName;
        var newFilesLinks = ConvertFileList(objectParams.FileList);
        int group = objectParams.Group;
        // Explicit cast of the DTO's Params value to the options type that CreateVersion expects.
        var optionsParams = (NewVersionOptions)objectParams.Params;

        // The source version is found by type, product and version number.
        var versionId = _objectInfoSystem.GetVersionId(type, product, versionNumber);
        // An id of 0 means no such version, so error 41 is raised before anything is created.
        if (versionId == 0)
        {
            throw new PdmException(41, "Объект не существует.");
        }

        // CreateVersion receives the converted file list and the true flag; its out parameters
        // carry the new object properties needed by the next step.
        var newVersionId = _editObjectSystem.CreateVersion(versionId, group, state, optionsParams, newFilesLinks, true, 
            out var newObjectPropertiesList, out var copiedFilesList);

        // Must run after CreateVersion; it receives the values of the property collection that
        // CreateVersion returned.
        _editObjectSystem.CompleteVersionCreation(newObjectPropertiesList.Values.ToList());

        return newVersionId;
    }
    
    /// <summary>
    /// Изменение связи
    /// </summary>
    [TestCoverage]
    [HttpPost("up-link")]
    public int UpLink([FromBody] UpLinkInputDto objectParams)
    {
        var linkId = _editObjectSystem.UpLink(objectParams.ParentType, objectParams.ParentProduct, objectParams.ParentVersion,
            objectParams.ChildType, objectParams.ChildProduct, objectParams.ChildVersion,objectParams.LinkId, objectParams.MinQuantity, 
            objectParams.MaxQuantity, objectParams.UnitId, objectParams.DelLink, objectParams.LinkType);
        // The contract's result is cast to int, so the returned value must be convertible.
        return (int)linkId;
    }
    
    /// <summary>
    /// Удаление версии объекта
    /// </summary>
    [TestCoverage]
    [HttpPost("kill-version")]
    public IActionResult KillVersion([FromBody] KillVersionInputDto objectParams)
    {
        // The version id is resolved from names, as in NewVersionEx, and then passed to deletion
        // by id.
        var versionId = _objectInfoSystem.GetVersionId(objectParams.TypeName, objectParams.ProductName, objectParams.VersionNumber);

        _editObjectSystem.KillVersionById(versionId);

        return Ok();
    }
    
    /// <summary>
    /// Переименование объекта
    /// </summary>
    [TestCoverage]
    [HttpPost("up-object")]
    public string UpObject([FromBody] UpObjectInputDto objectParams)
    {
        // The contract's result is cast to string and sent back as the response body.
        string result = (string)_editObjectSystem.UpObject(objectParams.TypeName, objectParams.ProductName, objectParams.NewProductName);

        return result;
    }

    /// <summary>
    /// Создание копии версии
    /// </summary>
    [TestCoverage]
    [HttpPost("create-copy")]
    public int CreateCopy([FromBody] CreateCopyInputDto objectParams)
    {
        // Unlike NewVersionEx, the source version comes straight from the request as an id, with
        // no name lookup.
        int versionId = objectParams.VersionId;
        string product = objectParams.ProductName;
        string state = objectParams.StateName;
        List<FileCopyInfo> fileParams = ConvertFileList(objectParams.FileList);
        var optionsParams = (CreateCopyOptions)objectParams.Params;

        var newVersionId = _editObjectSystem.CreateCopy(versionId, product, state, optionsParams, fileParams, true, out var newObjectPropertiesList, out var copiedFilesList);

        // Same finishing step as in NewVersionEx, run on the properties produced by CreateCopy.
        _editObjectSystem.CompleteVersionCreation(newObjectPropertiesList.Values.ToList());
        
        return newVersionId;
    }

    /// <summary>
    /// Maps each file DTO to a FileCopyInfo, keeping the order; for example, two incoming entries
    /// give two descriptors, and a null local name becomes "" while file names are passed as given.
    /// </summary>
    private List<FileCopyInfo> ConvertFileList(IEnumerable<FileInfo> fileList)
    {
        // A missing list is treated as empty, so the result is an empty list rather than an error.
        if (fileList is null)
            fileList = Array.Empty<FileInfo>();

        var fileParams = new List<FileCopyInfo>();
        foreach (FileInfo file in fileList)
        {
            try
            {
                fileParams.Add(new FileCopyInfo
                {
                    OriginalFilePath = new FilePath(file.Localname ?? "", file.Filename),
                    NewFilePath = new FilePath(file.NewLocalname ?? "", file.NewFilename),
                });
            }
            catch (InvalidCastException)
            {
                // A cast failure while building a descriptor is reported as error 8000 instead of
                // escaping as a raw exception.
                throw new PdmException(8000, "Не удалось преобразовать входные данные о файле.");
            }
        }
        // Count() walks the input a second time and compares it with the number of descriptors
        // added.
        if (fileParams.Count != fileList.Count())
        {
            throw new PdmException(8000, "Количество корректно переданных наборов данных о файлах не совпадает с количеством списка файлов.");
        }

        return fileParams;
    }

    /// <summary>
    /// Поместить объект к указанному родителю (Рабочая область на верх дерева/конец дерева/в указанную папку рессурсов)
    /// </summary>
    [TestCoverage]
    [HttpPost("insert-object")]
    public int InsertObject([FromBody] InsertObjectInputDto objectParams)
    {
        // InsertObject's result is cast to int and returned as the link id.
        int linkId = (int)_editObjectSystem.InsertObject(objectParams.ParentType, objectParams.ParentProduct, objectParams.ParentVersion,
            objectParams.TypeName, objectParams.ProductName, objectParams.VersionNumber, objectParams.Link, objectParams.StateName,
            objectParams.KeyInsert);

        return linkId;
    }

    /// <summary>
    /// Установка состояния на версию объекта
    /// </summary>
    [TestCoverage]
    [HttpPost("update-state-on-object-by-id")]
    public IActionResult UpdateStateOnObjectById([FromBody] UpdateStateOnObjectByIdInputDto objectParams)
    {
        _editObjectSystem.UpdateStateOnObjectById(objectParams.IdVersion, objectParams.StateName);
        return Ok();
    }

    /// <summary>
    /// Создание нового объекта
    /// </summary>
    [TestCoverage]
    [HttpPost("new-object")]
    public ActionResult<int> NewObject([FromBody] NewObjectInputDto objectParams)
    {
        // The boolean flag is sent to the contract as 1 or 0; the result is cast to int and
        // wrapped in a 200 response.
        var id = (int)_editObjectSystem.NewObject(objectParams.TypeName, objectParams.StateName, objectParams.KeyAttribute, objectParams.IsProject ? 1 : 0);
        return Ok(id);
    }
    
    /// <summary>
    /// Обновление значения атрибута версии объекта
    /// </summary>
    [TestCoverage]
    [HttpPost("up-attr-value-by-id")]
    public IActionResult UpAttrValueById([FromBody] UpAttrValueByIdInputDto objectParams)
    {
        // GetValue() extracts the raw attribute value from the DTO wrapper before it is passed on
        // with the unit and delete flag.
        _editObjectSystem.UpAttrValueById(objectParams.IdVersion, objectParams.AttrName, objectParams.AttrValue.GetValue(), objectParams.IdUnit, objectParams.Delete);
        return Ok();
    }

    /// <summary>
    /// Обновление значения атрибута связи
    /// </summary>
    [TestCoverage]
    [HttpPost("up-link-attr-value")]
    public IActionResult UpLinkAttrValue([FromBody] UpLinkAttrValueInputDto objectParams)
    {
        _editObjectSystem.UpLinkAttrValue(objectParams.ParentType, objectParams.ParentProduct, objectParams.ParentVersion,
            objectParams.ChildType, objectParams.ChildProduct, objectParams.ChildVersion, objectParams.LinkId, objectParams.AttrName, 
            objectParams.AttrValue.GetValue(), objectParams.UnitId, objectParams.DeleteAttr, objectParams.LinkType);
        return Ok();
    }

    /// <summary>
    /// Удаление версий объектов СПДС
    /// </summary>
    [TestCoverage]
    [HttpPost("kill-versions")]
    public ActionResult<IEnumerable<KillVersionsOutputDto>> KillVersions([FromBody] KillVersionsInputDto objectParams)
    {
        // Ids are joined into one comma-separated string, e.g. 5, 7 and 9 become "5,7,9".
        var ids = string.Join(",", objectParams.Ids);
        // Every row that comes back is read as a KillVersionsOutputDto and treated as a report;
        // any row gives a 500 carrying all rows, and no rows give an empty 200.
        var response = _editObjectSystem.KillVersions(ids, objectParams.Parameters).ReadToEnumerable<KillVersionsOutputDto>().ToList();
        if (response.Any())
        {
            return StatusCode(StatusCodes.Status500InternalServerError, response);
        }
        else
        {
            return Ok();
        }
    }

    /// <summary>
    /// Перевод связи из одной версии в другую
    /// </summary>
    [TestCoverage]
    [HttpPost("move-link-to-version")]
    public ActionResult<int> MoveLinkToVersion(MoveLinkToVersionInputDto item)
    {
        // There is no [FromBody] here, but [ApiController] binds a complex parameter like this
        // from the body; the contract's result is returned in a 200.
        var response = _editObjectSystem.MoveLinkToVersion(item.LinkId, item.VersionId);
        return Ok(response);
    }
}
