/*
 * Version 2.0 of the EditObject web endpoints, built on the V1 controller and using the edit
 * contract it inherits as _editObjectSystem. Spec-info setters turn the posted text into UTF-8
 * bytes before handing it to the contract. Batch endpoints call the contract once per input item
 * and return one result per item in input order. Display-value setters pass their fields through
 * unchanged.
 */
using System.Text;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Asp.Versioning;
using Welletec.Plm.AppServer.WebApi.Attributes;
using System.Collections.Generic;
using System.Linq;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject;

/// <summary>
/// Requests under api/v2.0/EditObject reach these actions, and V1 supplies the shared contract
/// fields.
/// </summary>
[ApiVersion("2.0")]
[Tags("EditObject")]
[Route("api/v{version:apiVersion}/EditObject")]
public class EditObjectControllerV2 : EditObjectControllerV1
{
    /// <summary>
    /// Both contracts go to the base constructor, which makes _editObjectSystem available to every
    /// action here.
    /// </summary>
    public EditObjectControllerV2(IEditObjectContract editObjectSystem, IObjectInfoContract objectInfoSystem)
    : base(editObjectSystem, objectInfoSystem)
{
    }

    [HttpPost("set-version-spec-info")]
    public IActionResult SetVersionSpecInfo([FromBody] SetVersionSpecInfoInputDto objectParams)
    {
        // A null SpecInfo becomes an empty array, so the contract always gets a non-null byte
        // array. For example, "ab" gives 2 bytes, while each non-ASCII character takes 2 to 4
        // bytes.
        var bytes = Encoding.UTF8.GetBytes(objectParams.SpecInfo ?? string.Empty);
        _editObjectSystem.SetVersionSpecInfo(objectParams.Consumer, objectParams.VersionId, bytes);
        return Ok();
    }

    [HttpPost("set-link-spec-info")]
    public IActionResult SetLinkSpecInfo([FromBody] SetLinkSpecInfoInputDto objectParams)
    {
        var bytes = Encoding.UTF8.GetBytes(objectParams.SpecInfo ?? string.Empty);
        // The encoding matches the version setter. Only the target id differs: a link id here.
        _editObjectSystem.SetLinkSpecInfo(objectParams.Consumer, objectParams.LinkId, bytes);
        return Ok();
    }

    [HttpPost("set-main-spec-info-by-id")]
    public IActionResult SetMainSpecInfoById([FromBody] SetMainSpecInfoByIdInputDto objectParams)
    {
        var bytes = Encoding.UTF8.GetBytes(objectParams.SpecInfo ?? string.Empty);
        _editObjectSystem.SetMainSpecInfoById(objectParams.Consumer, objectParams.MainId, bytes);
        return Ok();
    }

    [HttpPost("set-main-spec-info-by-type-id-and-key-attr")]
    public IActionResult SetMainSpecInfoByTypeIdAndKeyAttr([FromBody] SetMainSpecInfoByTypeIdAndKeyAttrInputDto objectParams)
    {
        var bytes = Encoding.UTF8.GetBytes(objectParams.SpecInfo ?? string.Empty);
        // The main object is found by type id and key attribute instead of an id, and the same
        // UTF-8 bytes are passed.
        _editObjectSystem.SetMainSpecInfoByTypeIdAndKeyAttr(objectParams.Consumer, objectParams.TypeId, objectParams.KeyAttr, bytes);
        return Ok();
    }

    [IgnoreApiExceptVersionTo("2.0")]
    [IgnoreApiExceptVersionTo("3.0")]
    [IgnoreApiExceptVersionTo("4.0")]
    [IgnoreApiExceptVersionTo("5.0")]
    [HttpPost("new-objects")]
    [ProducesResponseType(typeof(IEnumerable<NewObjectGroupDto>), StatusCodes.Status200OK)]
    [System.Obsolete("Используй" + nameof(NewObjects))]
    public ActionResult<IEnumerable<NewObjectGroupDto>> NewObjects(NewObjectsInputDto objectParams)
    {
        // Each item creates one object, and ProductName echoes the key attribute. A null or true
        // IsProject maps to 1, and only an explicit false gives 0.
        var result = objectParams.ObjectsData.Select(op => new NewObjectGroupDto()
        {
            TypeName = op.TypeName,
            ProductName = op.KeyAttribute,
            VersionId = (int)_editObjectSystem.NewObject(op.TypeName, op.StateName, op.KeyAttribute, op.IsProject != false ? 1 : 0)
        }).ToList();
        // ToList runs every NewObject call before responding. Otherwise the lazy Select would
        // create objects during serialization, or again if enumerated twice.
        return Ok(result);
    }

    [HttpPost("up-links")]
    [ProducesResponseType(typeof(IEnumerable<UpLinkGroupDto>), StatusCodes.Status200OK)]
    public ActionResult<IEnumerable<UpLinkGroupDto>> UpLinks(UpLinksInputDto objectParams)
    {
        // Each item makes one UpLink call, passing LinkId, quantities, unit and DelLink through.
        // The result echoes the input names next to the link id the contract returns.
        var result = objectParams.ObjectsData.Select(op => new UpLinkGroupDto()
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
        }).ToList();
        // Materializing here keeps all link changes inside the action rather than in response
        // writing.
        return Ok(result);
    }

    [HttpPost("set-blob-attr-display-value")]
    public ActionResult SetBlobAttrDisplayValue(SetBlobAttrDisplayValueInputDto objectParams)
    {
        // Object id, attribute name and display value go straight to the contract with no encoding
        // step.
        _editObjectSystem.SetAttrDisplayValue(objectParams.ObjectId, objectParams.AttrName, objectParams.AttrDisplayName);
        return Ok();
    }

    [HttpPost("set-link-blob-attr-display-value")]
    public ActionResult SetLinkBlobAttrDisplayValue(SetLinkBlobAttrDisplayValueInputDto objectParams)
    {
        // The same pass-through applies, but it targets a link by id instead of an object.
        _editObjectSystem.SetLinkAttrDisplayValue(objectParams.LinkId, objectParams.AttrName, objectParams.AttrDisplayName);
        return Ok();
    }
}
