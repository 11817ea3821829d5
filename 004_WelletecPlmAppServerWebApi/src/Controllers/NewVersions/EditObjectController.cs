/*
 * Serves version 2.0 edit endpoints that forward each request to the edit-object contract. The
 * four spec-info setters turn the text payload into UTF-8 bytes and pass them on with the consumer
 * and the target id or key. NewObjects and UpLinks walk their input list in order and call the
 * contract once per item. They return one group per item that echoes the input next to the id the
 * contract gave back. The display-value setters pass their fields straight through and answer 200
 * with no body.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;
using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Text;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("2.0")]
    public sealed class EditObjectController : ServiceContracts.EditObjectController
    {
        public EditObjectController(IEditObjectContract editObjectSystem, IObjectInfoContract objectInfoSystem) : base(editObjectSystem, objectInfoSystem)
        { }

        [HttpPost("set-version-spec-info")]
        public IActionResult SetVersionSpecInfo([FromBody] SetVersionSpecInfoInputDto objectParams)
        {
            // A null SpecInfo becomes an empty string, so the contract gets a zero-length byte
            // array rather than null. For example, "ab" becomes two bytes, and a non-ASCII
            // character takes two to four bytes.
            var bytes = Encoding.UTF8.GetBytes(objectParams.SpecInfo ?? string.Empty);
            _editObjectSystem.SetVersionSpecInfo(objectParams.Consumer, objectParams.VersionId, bytes);
            return Ok();
        }

        [HttpPost("set-link-spec-info")]
        public IActionResult SetLinkSpecInfo([FromBody] SetLinkSpecInfoInputDto objectParams)
        {
            // Uses the same null-to-empty UTF-8 conversion as the version setter, but targets a
            // link id.
            var bytes = Encoding.UTF8.GetBytes(objectParams.SpecInfo ?? string.Empty);
            _editObjectSystem.SetLinkSpecInfo(objectParams.Consumer, objectParams.LinkId, bytes);
            return Ok();
        }

        [HttpPost("set-main-spec-info-by-id")]
        public IActionResult SetMainSpecInfoById([FromBody] SetMainSpecInfoByIdInputDto objectParams)
        {
            // Uses the same conversion as above and addresses the main object directly by its id.
            var bytes = Encoding.UTF8.GetBytes(objectParams.SpecInfo ?? string.Empty);
            _editObjectSystem.SetMainSpecInfoById(objectParams.Consumer, objectParams.MainId, bytes);
            return Ok();
        }

        [HttpPost("set-main-spec-info-by-type-id-and-key-attr")]
        public IActionResult SetMainSpecInfoByTypeIdAndKeyAttr([FromBody] SetMainSpecInfoByTypeIdAndKeyAttrInputDto objectParams)
        {
            // Uses the same conversion as above and addresses the main object by its type id
            // together with its key attribute rather than by id.
            var bytes = Encoding.UTF8.GetBytes(objectParams.SpecInfo ?? string.Empty);
            _editObjectSystem.SetMainSpecInfoByTypeIdAndKeyAttr(objectParams.Consumer, objectParams.TypeId, objectParams.KeyAttr, bytes);
            return Ok();
        }

        [HttpPost("new-objects")]
        [ProducesResponseType(typeof(IEnumerable<NewObjectGroupDto>), 200)]
        public ActionResult<IEnumerable<NewObjectGroupDto>> NewObjects(NewObjectsInputDto objectParams)
        {
            var result = new List<NewObjectGroupDto>();

            // Calls run one per item in input order. An exception from any call ends the loop, and
            // no list is returned even though the earlier calls have already run.
            foreach (var op in objectParams.ObjectsData)
            {
                result.Add(new NewObjectGroupDto
                {
                    TypeName = op.TypeName,
                    ProductName = op.KeyAttribute,
                    VersionId = (int)_editObjectSystem.NewObject(op.TypeName, op.StateName, op.KeyAttribute, op.IsProject ? 1 : 0)
                });
            }

            return Ok(result);
        }

        [HttpPost("up-links")]
        [ProducesResponseType(typeof(IEnumerable<UpLinkGroupDto>), 200)]
        public ActionResult<IEnumerable<UpLinkGroupDto>> UpLinks(UpLinksInputDto objectParams)
        {
            var result = new List<UpLinkGroupDto>();

            foreach (var op in objectParams.ObjectsData)
            {
                result.Add(new UpLinkGroupDto
                {
                    ParentTypeName = op.ParentType,
                    ParentProductName = op.ParentProduct,
                    ParentVersion = op.ParentVersion,
                    ChildTypeName = op.ChildType,
                    ChildProductName = op.ChildProduct,
                    ChildVersion = op.ChildVersion,
                    LinkTypeName = op.LinkType,
                    LinkId = (int)_editObjectSystem.UpLink(op.ParentType, op.ParentProduct, op.ParentVersion, op.ChildType, op.ChildProduct, op.ChildVersion,
                                                         op.LinkId, op.MinQuantity, op.MaxQuantity, op.UnitId, op.DelLink, op.LinkType)
                });
            }

            return Ok(result);
        }

        [HttpPost("set-blob-attr-display-value")]
        public ActionResult SetBlobAttrDisplayValue(SetBlobAttrDisplayValueInputDto objectParams)
        {
            // The DTO's AttrDisplayName is passed as the display value for the named attribute of
            // the object.
            _editObjectSystem.SetAttrDisplayValue(objectParams.ObjectId, objectParams.AttrName, objectParams.AttrDisplayName);
            return Ok();
        }

        [HttpPost("set-link-blob-attr-display-value")]
        public ActionResult SetLinkBlobAttrDisplayValue(SetLinkBlobAttrDisplayValueInputDto objectParams)
        {
            // Does the same for a link, keyed by LinkId instead of an object id.
            _editObjectSystem.SetLinkAttrDisplayValue(objectParams.LinkId, objectParams.AttrName, objectParams.AttrDisplayName);
            return Ok();
        }
    }
}
