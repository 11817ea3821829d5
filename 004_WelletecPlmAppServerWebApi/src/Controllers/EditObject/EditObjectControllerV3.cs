/*
 * Exposes HTTP endpoints for editing PLM objects, links, link entries, absolute entries and
 * attribute values, layered on the inherited controller for API versions 3.0 to 5.0. Most batch
 * endpoints follow one path. A *Service.Create call validates the request, and a failed result
 * becomes 400 with its Error. Otherwise the service value prepares components, the edit contract
 * runs with them, and the returned rows are read into DAO or DTO objects and converted for the
 * response. Simpler endpoints pass DTO fields straight to the contract. InsertObjects chains two
 * contract calls, feeding the first call's rows back into the service value before preparing the
 * second.
 */
namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject
{
    using System.Collections.Generic;
    using System.Linq;
    using Asp.Versioning;
    using Welletec.Plm.AppServer.Contracts;
    using Welletec.Plm.AppServer.Contracts.DTO.EditObject;
    using Welletec.Plm.AppServer.Contracts.Models;
    using Welletec.Plm.AppServer.WebApi.Attributes;
    using Welletec.Plm.AppServer.WebApi.Controllers.EditObject.AddLinkEntries;
    using Welletec.Plm.AppServer.WebApi.Controllers.EditObject.ChangeAbsEntriesBorrows;
    using Welletec.Plm.AppServer.WebApi.Controllers.EditObject.DeleteLinkEntriesAttributeValues;
    using Welletec.Plm.AppServer.WebApi.Controllers.EditObject.InsertObjects;
    using Welletec.Plm.AppServer.WebApi.Controllers.EditObject.Logic;
    using Welletec.Plm.AppServer.WebApi.Controllers.EditObject.UpdateAttributeValues;
    using Welletec.Plm.AppServer.WebApi.Controllers.EditObject.UpdateLinkAttributeValues;
    using Welletec.Plm.AppServer.WebApi.Controllers.EditObject.UpdateLinkEntries;
    using Welletec.Plm.AppServer.WebApi.Controllers.EditObject.UpdateLinkEntriesAttributeValues;
    using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
    using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;
    using Welletec.Plm.AppServer.WebApi.Extensions;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;

    /// <summary>
    /// The class-level ApiVersion list sets which versions the controller serves. Each action with
    /// MapToApiVersion narrows itself to the versions it lists. InsertObjects and UpAttrValuesByIds
    /// carry no such narrowing.
    /// </summary>
    [Tags("EditObject")]
    [ApiVersion("3.0")]
    [ApiVersion("4.0")]
    [ApiVersion("5.0")]
    public class EditObjectControllerV3 : EditObjectControllerV2
    {
        /// <summary>
        /// Both contracts go to the base controller. The actions below use them through the
        /// inherited _editObjectSystem and _objectInfoSystem members; in this class only
        /// DeleteAbsEntry reads _objectInfoSystem, for its existence check.
        /// </summary>
        public EditObjectControllerV3(
            IEditObjectContract editObjectSystem,
            IObjectInfoContract objectInfoSystem) : base(editObjectSystem, objectInfoSystem)
        {
        }

        /// <summary>
        /// Shares the insert-objects route with InsertObjects_V4, which maps only to 4.0 and 5.0. A
        /// 3.0 request therefore reaches only this action, which answers with the older output DTO
        /// shape.
        /// </summary>
        [ProducesResponseType(typeof(IEnumerable<InsertObjectsOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
        [HttpPost("insert-objects")]
        public ActionResult<IEnumerable<InsertObjectsOutputDto>> InsertObjects(IEnumerable<InsertObjectsInputDto> objectsParams)
        {
            // Create validates the whole batch up front. On failure nothing is sent to the
            // contract and the caller gets 400 with the service's error text.
            var serviceResult = InsertObjectsService.Create(objectsParams);
            if (serviceResult.IsFailure)
            {
                return BadRequest(serviceResult.Error);
            }

            // Step one creates the objects; the rows NewObject2 returns are merged back into the
            // same service value by UpdateObjectsBy on the next lines.
            var componentsForNewObjects = serviceResult.Value.PrepareComponentsForNewObject2();
            var newObjects = _editObjectSystem
                .NewObject2(componentsForNewObjects)
                .ReadToEnumerable<NewObject2Dao>();
            serviceResult.Value.UpdateObjectsBy(newObjects);

            // Link components are prepared only after the merge above, from the same service
            // value. Moving this step above that merge would build them from state that has not
            // yet absorbed the NewObject2 rows.
            var componentsForAddLinks = serviceResult.Value.PrepareComponentsForAddLinks();
            var links = _editObjectSystem
                .AddLinks(componentsForAddLinks)
                .ReadToEnumerable<AddLinksDao>();
            // The AddLinks rows are merged into the same service value, so it holds the results of
            // both contract calls when ConvertToDtos reads it.
            serviceResult.Value.UpdateObjectsBy(links);

            // ConvertToDtos reads the service value after both merges and produces the output
            // shape served to version 3.0.
            var outputDtos = serviceResult.Value.ConvertToDtos();

            return Ok(outputDtos);
        }

        /// <summary>
        /// Runs the same two-step pipeline as InsertObjects, and the same ordering rule applies.
        /// The only difference is ConvertToDtos_V4 at the end, so a change to the insert flow has
        /// to be made in both actions to keep the versions consistent.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<InsertObjectsOutputDto_V4>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
        [HttpPost("insert-objects")]
        public ActionResult<IEnumerable<InsertObjectsOutputDto_V4>> InsertObjects_V4(IEnumerable<InsertObjectsInputDto> objectsParams)
        {
            var serviceResult = InsertObjectsService.Create(objectsParams);
            if (serviceResult.IsFailure)
            {
                return BadRequest(serviceResult.Error);
            }

            var componentsForNewObjects = serviceResult.Value.PrepareComponentsForNewObject2();
            var newObjects = _editObjectSystem
                .NewObject2(componentsForNewObjects)
                .ReadToEnumerable<NewObject2Dao>();
            serviceResult.Value.UpdateObjectsBy(newObjects);

            var componentsForAddLinks = serviceResult.Value.PrepareComponentsForAddLinks();
            var links = _editObjectSystem
                .AddLinks(componentsForAddLinks)
                .ReadToEnumerable<AddLinksDao>();
            serviceResult.Value.UpdateObjectsBy(links);

            var outputDtos = serviceResult.Value.ConvertToDtos_V4();

            return Ok(outputDtos);
        }

        [ProducesResponseType(typeof(IEnumerable<UpAttrValuesByIdsOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
        [HttpPost("up-attr-values-by-ids")]
        public ActionResult<IEnumerable<UpAttrValuesByIdsOutputDto>> UpAttrValuesByIds(IEnumerable<UpAttrValuesByIdsInputDto> objectsParams)
        {
            // Validates the batch; a failure returns 400 before AddAttrValues is called.
            var serviceResult = UpAttrValuesByIdsService.Create(objectsParams);
            if (serviceResult.IsFailure)
            {
                return BadRequest(serviceResult.Error);
            }

            var componentsForAddAttrValues = serviceResult.Value.PrepareComponentsForAddAttrValues();
            // Each AddAttrValues row is read as an AddAttrValuesDao and converted one by one.
            // ToList materializes all converted rows before the response is built.
            var insertedValues = _editObjectSystem
                .AddAttrValues(componentsForAddAttrValues)
                .ReadToEnumerable<AddAttrValuesDao>()
                .Select(item => item.ConvertToDto())
                .ToList();

            return Ok(insertedValues);
        }

        [TestCoverage("4.0")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<UpLinkAttrValuesOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
        [HttpPost("up-link-attr-values")]
        public ActionResult<IEnumerable<UpLinkAttrValuesOutputDto>> UpLinkAttrValues(IEnumerable<UpLinkAttrValuesInputDto> items)
        {
            // Follows the same validate, prepare, call and convert pattern, here for link
            // attribute values through AddLinkAttrValues.
            var serviceResult = UpLinkAttrValuesService.Create(items);
            if (serviceResult.IsFailure)
            {
                return BadRequest(serviceResult.Error);
            }

            var componentsForAddLinkAttrValue = serviceResult.Value.PrepareComponentsForAddLinkAttrValue();
            var insertedValues = _editObjectSystem
                .AddLinkAttrValues(componentsForAddLinkAttrValue)
                .ReadToEnumerable<AddLinkAttrValuesDao>()
                .Select(item => item.ConvertToDto())
                .ToList();

            return Ok(insertedValues);
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<AddLinkEntriesOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
        [HttpPost("links-entries")]
        public ActionResult<IEnumerable<AddLinkEntriesOutputDto>> AddLinkEntries(
            IEnumerable<AddLinkEntriesInputDto> objectsParams)
        {
            // A validation failure yields 400. On success the prepared components go to
            // AddLinkEntries2, and each returned row becomes one output DTO.
            var serviceResult = AddLinkEntriesService.Create(objectsParams);
            if (serviceResult.IsFailure)
            {
                return BadRequest(serviceResult.Error);
            }

            var componentsForAddLinkEntries = serviceResult.Value.PrepareComponentsForAddLinkEntries();
            var insertedValues = _editObjectSystem
                .AddLinkEntries2(componentsForAddLinkEntries)
                .ReadToEnumerable<AddLinkEntriesDao>()
                .Select(item => item.ConvertToDto())
                .ToList();

            return Ok(insertedValues);
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<DeleteLinkEntryErrorDto>), StatusCodes.Status200OK)]
        [HttpDelete("links-entries")]
        public ActionResult<IEnumerable<DeleteLinkEntryErrorDto>> DeleteLinkEntries(
            [FromQuery]int[] linkEntryIds)
        {
            // The ids come from repeated query parameters, e.g. ?linkEntryIds=3&linkEntryIds=7
            // binds to {3, 7}. The contract's rows are returned as error DTOs with 200 whether the
            // list is empty or not, so callers must inspect the body.
            var deleteLinkEntriesErrors = _editObjectSystem
                .DeleteLinkEntries(linkEntryIds)
                .ReadToEnumerable<DeleteLinkEntryErrorDao>()
                .Select(item => item.ConvertToDto())
                .ToList();

            return Ok(deleteLinkEntriesErrors);
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<UpLinkEntriesAttributeValuesOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
        [HttpPost("links-entries/attribute-values")]
        public ActionResult<IEnumerable<UpLinkEntriesAttributeValuesOutputDto>> UpLinkEntriesAttributeValues(
            IEnumerable<UpLinkEntriesAttributeValuesInputDto> objectsParams)
        {
            // As in the other batch endpoints, a validation failure returns 400; otherwise the
            // PrepareComponents output goes to SetLinkEntryAttributeValues2.
            var serviceResult = UpLinkEntriesAttributeValuesService.Create(objectsParams);
            if (serviceResult.IsFailure)
            {
                return BadRequest(serviceResult.Error);
            }

            var components = serviceResult.Value.PrepareComponents();
            var setValuesResult = _editObjectSystem
                .SetLinkEntryAttributeValues2(components)
                .ReadToEnumerable<UpLinkEntriesAttributeValuesDao>()
                .Select(item => item.ConvertToDto())
                .ToList();

            return Ok(setValuesResult);
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<DeleteLinkEntriesAttributeValuesOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
        [HttpDelete("links-entries/attribute-values")]
        public ActionResult<IEnumerable<DeleteLinkEntriesAttributeValuesOutputDto>> DeleteLinkEntryAttrValues(
            IEnumerable<DeleteLinkEntriesAttributeValuesInputDto> objectParams)
        {
            // Validation and conversion mirror UpLinkEntriesAttributeValues, but the prepared
            // components go to DeleteLinkEntryAttributeValues2.
            var serviceResult = DeleteLinkEntriesAttributeValuesService.Create(objectParams);
            if (serviceResult.IsFailure)
            {
                return BadRequest(serviceResult.Error);
            }

            var components = serviceResult.Value.PrepareComponents();
            var deleteValuesResult = _editObjectSystem
                .DeleteLinkEntryAttributeValues2(components)
                .ReadToEnumerable<DeleteLinkEntriesAttributeValuesDao>()
                .Select(item => item.ConvertToDto())
                .ToList();

            return Ok(deleteValuesResult);
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(CreateAbsEntryOutputDto), 200)]
        [HttpPost("abs-entries")]
        public ActionResult<CreateAbsEntryOutputDto> CreateAbsEntry(
            CreateAbsEntryInputDto objectParams)
        {
            // Single throws when the contract returns no row or more than one. This endpoint
            // therefore expects exactly one result row, and either other case surfaces as an
            // exception rather than as a status code.
            var result = _editObjectSystem.CreateAbsEntryBorrow(
                    objectParams.SourceVersionId,
                    objectParams.SourceLinkEntryIds,
                    objectParams.TargetVersionId,
                    objectParams.TargetLinkEntryIds)
                .ReadToEnumerable<CreateAbsEntryOutputDto>()
                .Single();
            return Ok(result);
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType<CreateAbsEntriesOutputDto>(200)]
        [HttpPost("abs-entries/batch")]
        public ActionResult<CreateAbsEntriesOutputDto> CreateAbsEntries(
            CreateAbsEntriesInputDto objectParams)
        {
            // Both path inputs pass through their Create factories to become the typed path values
            // that CreateAbsEntriesBorrows takes.
            var sourceLinkEntriesPath = SourceLinkEntriesPaths.Create(objectParams.SourceLinkEntriesPaths!).Value;
            var targetLinkEntriesPath = TargetLinkEntriesPath.Create(objectParams.TargetLinkEntriesPath).Value;
            var targetLinkId = _editObjectSystem.CreateAbsEntriesBorrows(
                objectParams.RootSourceVersionId,
                sourceLinkEntriesPath,
                objectParams.RootTargetVersionId,
                targetLinkEntriesPath,
                objectParams.LinkName,
                default,
                objectParams.VersionId,
                objectParams.ParentTargetVersionId);
            // The contract's return value is wrapped as TargetLinkId in the response object.
            var result = new CreateAbsEntriesOutputDto
            {
                TargetLinkId = targetLinkId,
            };
            return Ok(result);
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<UpAttrValuesByIdsOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [HttpDelete("abs-entries/{id:int}")]
        public IActionResult DeleteAbsEntry(int id)
        {
            // Checks that the entry exists by passing the id as a one-element array; the first
            // row, if any, decides. With no row the action returns 404 with a message naming the
            // id, and DeleteAbsEntry is never called.
            var boFiles = _objectInfoSystem.GetAbsEntriesBorrows(new[] { id })
                .ReadToEnumerable<GetAbsEntriesDao>();
            var boFile = boFiles.FirstOrDefault();
            if (boFile == null)
            {
                return NotFound($"Абсолютное вхождение с идентификатором \"{id}\" не существует");
            }

            // Deletion runs only after the check above found a row. Its outcome is not read, so
            // this path always answers 200 with no body.
            _editObjectSystem.DeleteAbsEntry(id);
            return Ok();
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("new-bo-object")]
        public ActionResult<int> NewBoObject(
            NewBoObjectInputDto objectParams)
        {
            // The body carries the object text as Base64, e.g. the UTF-8 text "abc" arrives as
            // "YWJj". FromBase64String throws FormatException on malformed input and
            // ArgumentNullException on null, so no 400 is produced here for those cases.
            var decodedBytes = System.Convert.FromBase64String(objectParams.NewBoObject);
            var decodedString = System.Text.Encoding.UTF8.GetString(decodedBytes);
            // The decoded text is passed on unchanged, and the contract's int result is returned
            // in the 200 body.
            var result = _editObjectSystem.NewBoObject(decodedString);
            return Ok(result);
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("create-bo-object")]
        public ActionResult<int> CreateBoObject(
            CreateBoObjectInputDto objectParams)
        {
            // Four DTO fields go straight to CreateBoObject with no validation in this action; its
            // int result is returned.
            var result = _editObjectSystem.CreateBoObject(
                objectParams.Type,
                objectParams.Location,
                objectParams.ManyToOneProduct,
                objectParams.WithLinks);
            return Ok(result);
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("update-bo-object/{versionId:int}")]
        public IActionResult UpdateBoObject(
            [FromBody] UpdateBoObjectInputDto objectParams, int versionId)
        {
            // Uses the same Base64-then-UTF-8 decoding as NewBoObject. versionId comes from the
            // route, and the body supplies only the encoded object.
            var decodedBytes = System.Convert.FromBase64String(objectParams.UpdatedBoObject);
            var decodedString = System.Text.Encoding.UTF8.GetString(decodedBytes);
            _editObjectSystem.UpdateBoObject(
                decodedString, versionId);
            return Ok();
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("up-attr-value-for-bo-by-id")]
        public IActionResult UpAttrValueForBoById(
            [FromBody] UpAttrValueForBoByIdInputDto objectParams)
        {
            // Unlike the batch endpoint update-attribute-values-for-bo, this one calls GetValue
            // without a null check, so the request must carry AttrValue. The Delete flag travels
            // with the value in the same contract call.
            _editObjectSystem.UpAttrValueForBoById(
                objectParams.IdVersion,
                objectParams.AttrName,
                objectParams.AttrValue.GetValue(),
                objectParams.IdUnit,
                objectParams.Delete,
                objectParams.BindingRuleId,
                objectParams.Location);
            return Ok();
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("up-link-attr-value-for-bo")]
        public IActionResult UpLinkAttrValueForBo(
            [FromBody] UpLinkAttrValueForBoInputDto objectParams)
        {
            // Has the same shape as UpAttrValueForBoById but is keyed by LinkId and also carries
            // LinkType. AttrValue must likewise be present.
            _editObjectSystem.UpLinkAttrValueForBo(
                objectParams.LinkId,
                objectParams.AttrName,
                objectParams.AttrValue.GetValue(),
                objectParams.UnitId,
                objectParams.DeleteAttr,
                objectParams.LinkType,
                objectParams.BindingRuleId,
                objectParams.Location);
            return Ok();
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<SetIndependentAttributesOutputDto>), StatusCodes.Status200OK)]
        [HttpPost("set-independent-attributes")]
        public ActionResult<List<SetIndependentAttributesOutputDto>> SetIndependentAttributes(
            SetIndependentAttributesInputDto objectParams)
        {
            // The contract result is returned as is, with no conversion step between the call and
            // the response.
            var result = _editObjectSystem.SetIndependentAttributes(
                objectParams.VersionId,
                objectParams.Location,
                objectParams.AttributeNames);
            return Ok(result);
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<SetIndependentLinkAttributesOutputDto>), StatusCodes.Status200OK)]
        [HttpPost("set-independent-link-attributes")]
        public ActionResult<List<SetIndependentLinkAttributesOutputDto>> SetIndependentLinkAttributes(
            SetIndependentLinkAttributesInputDto objectParams)
        {
            // Mirrors SetIndependentAttributes, keyed by link id instead of version id.
            var result = _editObjectSystem.SetIndependentLinkAttributes(
                objectParams.LinkId,
                objectParams.Location,
                objectParams.AttributeNames);
            return Ok(result);
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPatch("objects/{id:int}/version/{newNumber}")]
        public IActionResult UpdateVersionNumber(
            int id,
            [FromRoute] string newNumber)
        {
            // newNumber is a string route segment, e.g. PATCH objects/42/version/B2 passes "B2" to
            // the contract untouched.
            _editObjectSystem.UpdateVersionNumber(id, newNumber);
            return Ok();
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("set-link-order")]
        public IActionResult SetLinkOrder(SetLinkOrderInputDto item)
        {
            // The LinkOrder value is passed straight through; the response has no body.
            _editObjectSystem.SetLinkOrder(
                    item.LinkId,
                    item.LinkOrder);
            return Ok();
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(ChangeTypeReportOutputDto), StatusCodes.Status200OK)]
        [HttpGet("{typeName}/{product}/change-type-report")]
        public ActionResult<IEnumerable<ChangeTypeReportOutputDto>> GetChangeTypeReport_V4(
            [FromRoute] string typeName,
            [FromRoute] string product,
            [FromQuery] string newTypeName)
        {
            // The GET and PUT on this type route call the same ChangeType. This GET passes true
            // and reads the returned rows as the report, while ChangeTypeReport_V4 passes false
            // and discards the result. Both discard the out value and both use
            // ChangeTypeOptions.Default.
            var result = _editObjectSystem
                .ChangeType(typeName, product, newTypeName, true, Contracts.Models.ChangeTypeOptions.Default, out _)
                .ReadToEnumerable<ChangeTypeReportOutputDto>()
                .ToList();

            return Ok(result);
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("{typeName}/{product}/type")]
        public IActionResult ChangeTypeReport_V4(
            [FromRoute] string product,
            [FromRoute] string typeName,
            TypeReportInputDto dto)
        {
            // Route values bind by name, so listing product before typeName in the signature does
            // not swap them, and typeName is still passed first. Here newTypeName comes from the
            // body DTO rather than the query string.
            _editObjectSystem
                .ChangeType(typeName, product, dto.NewTypeName, false, Contracts.Models.ChangeTypeOptions.Default, out _);
            return Ok();
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<UpdateAttributeValuesForBoOutputDto>), StatusCodes.Status200OK)]
        [HttpPost("update-attribute-values-for-bo")]
        public ActionResult<List<UpdateAttributeValuesForBoOutputDto>>
            UpdateAttributeValuesForBo(UpdateAttributeValuesForBoInputDto objectParams)
        {
            // Each input item becomes an UpdateBoAttributeValue whose Index is its position in the
            // request, so a three-item request carries indices 0, 1 and 2. A null Value stays null
            // through ?. instead of reaching GetValue. The list is built with ToList before the
            // single contract call.
            List<UpdateAttributeValuesForBoOutputDto> res = _editObjectSystem.UpdateAttributeValuesForBo(
                objectParams.AttributeValues.Select((attr, index) => new UpdateBoAttributeValue
                    {
                        Index = index,
                        BindingRuleId = attr.BindingRuleId,
                        Location = attr.Location,
                        Name = attr.Name,
                        UnitId = attr.UnitId,
                        Value = attr.Value?.GetValue(),
                        VersionId = attr.VersionId,
                    })
                    .ToList());
            return Ok(res);
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<UpdateLinkAttributeValuesForBoOutputDto>), StatusCodes.Status200OK)]
        [HttpPost("update-link-attribute-values-for-bo")]
        public ActionResult<List<UpdateLinkAttributeValuesForBoOutputDto>>
            UpdateLinkAttributeValuesForBo(UpdateLinkAttributeValuesForBoInputDto objectParams)
        {
            // Uses the same projection as UpdateAttributeValuesForBo, with LinkId in place of
            // VersionId. Indices again count from 0 in request order.
            List<UpdateLinkAttributeValuesForBoOutputDto> res = _editObjectSystem.UpdateLinkAttributeValuesForBo(
                objectParams.AttributeValues.Select((attr, index) => new UpdateBoLinkAttributeValue
                    {
                        Index = index,
                        BindingRuleId = attr.BindingRuleId,
                        Location = attr.Location,
                        Name = attr.Name,
                        UnitId = attr.UnitId,
                        Value = attr.Value?.GetValue(),
                        LinkId = attr.LinkId,
                    })
                    .ToList());
            return Ok(res);
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType<AddLinkEntryOutputDto>(StatusCodes.Status200OK)]
        [HttpPost("link-entries")]
        public ActionResult<AddLinkEntryOutputDto> AddLinkEntry(AddLinkEntryInputDto item)
        {
            // First throws when the contract returns no row. If several rows come back, only the
            // first is returned and the rest are ignored.
            var result = _editObjectSystem.AddLinkEntry(
                item.LinkId,
                item.CadKey,
                item.CadPlacement,
                item.BoRepresentationKey,
                item.MinQuantity,
                item.MaxQuantity
                    )
                    .ReadToEnumerable<AddLinkEntryOutputDto>()
                    .First();
            return Ok(result);
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPatch("link-entries/{id:int}")]
        public IActionResult UpdateLinkEntry(
            [FromRoute] int id,
            UpdateLinkEntryInputDto item)
        {
            // The entry id comes from the route and the remaining fields from the body; the
            // response is a bare 200.
            _editObjectSystem.UpdateLinkEntry(
                id,
                item.CadKey,
                item.CadPlacement,
                item.BoRepresentationKey,
                item.MinQuantity,
                item.MaxQuantity);
            return Ok();
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType<IEnumerable<UpdateLinkEntriesOutputDto>>(StatusCodes.Status200OK)]
        [ProducesResponseType<string>(StatusCodes.Status400BadRequest)]
        [HttpPatch("links-entries")]
        public ActionResult<IEnumerable<UpdateLinkEntriesOutputDto>> UpdateLinkEntries(IEnumerable<UpdateLinkEntriesInputDto> objectsParams)
        {
            // A validation failure returns 400; otherwise the components go to UpdateLinkEntries2
            // and each returned row is converted to an output DTO.
            var serviceResult = UpdateLinkEntriesService.Create(objectsParams);
            if (serviceResult.IsFailure)
            {
                return BadRequest(serviceResult.Error);
            }

            var componentsForUpdateLinkEntries = serviceResult.Value.PrepareComponentsForUpdateLinkEntries();
            var updatedEntries = _editObjectSystem
                .UpdateLinkEntries2(componentsForUpdateLinkEntries)
                .ReadToEnumerable<UpdateLinkEntriesDao>()
                .Select(item => item.ConvertToDto())
                .ToList();

            return Ok(updatedEntries);
        }

        [MapToApiVersion("5.0")]
        [ProducesResponseType<IEnumerable<UpdateStatesOutputDto>>(StatusCodes.Status400BadRequest)]
        [HttpPatch("states")]
        public ActionResult<IEnumerable<UpdateStatesOutputDto>> UpdateStates(UpdateStatesInputDto inputDto)
        {
            // The version ids are joined into one comma-separated string, e.g. {12, 15, 40}
            // becomes "12,15,40". The contract receives that string together with the target state
            // id.
            var objectIds = string.Join(",", inputDto.VersionIds);
            var result = _editObjectSystem.UpdateStates(objectIds, inputDto.StateId)
                .ReadToEnumerable<UpdateStatesOutputDto>()
                .ToList();

            // Any row returned by UpdateStates turns the answer into 400, with all rows as the
            // body. Only an empty result gives 200, and then with no body.
            if (result.Count > 0)
            {
                return BadRequest(result);
            }

            return Ok();
        }

        [MapToApiVersion("5.0")]
        [ProducesResponseType<int>(StatusCodes.Status200OK)]
        [ProducesResponseType<string>(StatusCodes.Status400BadRequest)]
        [HttpPatch("{rootTargetVersionId:int}/abs-entries")]
        public ActionResult ChangeAbsEntriesBorrows(int rootTargetVersionId, ChangeAbsEntriesBorrowsInputDto inputDto)
        {
            // result is assigned only in the success branch; the failure branch returns before
            // result is ever read.
            int result;
            // SourceParams are validated first; on failure the action returns 400 with the error
            // and the contract is never called.
            var validationResult = ChangeAbsEntriesBorrowsService.ValidateParams(inputDto.SourceParams);
            if (validationResult.IsSuccess)
            {
                // After validation, SourceParams are reshaped into the two-dimensional array that
                // ChangeAbsEntriesBorrows takes, and the int it returns becomes the 200 body.
                var componentsParams = ChangeAbsEntriesBorrowsService.ConvertToTwoDimensionalArray(inputDto.SourceParams);
                result = _editObjectSystem
                    .ChangeAbsEntriesBorrows(
                        rootTargetVersionId, inputDto.TargetLinkEntriesPath, inputDto.BorrowedVersionId,
                        inputDto.ParentTargetVersionId, inputDto.LinkName, componentsParams, default);
            }
            else
            {
                return BadRequest(validationResult.Error);
            }

            return Ok(result);
        }

        [MapToApiVersion("5.0")]
        [HttpPost("links")]
        [ProducesResponseType(typeof(IEnumerable<AddLinksOutputDto>), StatusCodes.Status200OK)]
        public ActionResult<IEnumerable<AddLinksOutputDto>> AddLinks(AddLinksInputDto objectParams)
        {
            // The request's Links are wrapped in an AddLinksInputModel for AddLinksEx. The rows
            // come back typed directly as output DTOs, with no DAO conversion step.
            var result = _editObjectSystem.AddLinksEx(
                    new AddLinksInputModel()
                    {
                        Links = objectParams.Links,
                    })
                .ReadToEnumerable<AddLinksOutputDto>()
                .ToList();

            return Ok(result);
        }

        [MapToApiVersion("5.0")]
        [HttpDelete("links")]
        [ProducesResponseType(typeof(IEnumerable<DelLinksOutputDto>), StatusCodes.Status200OK)]
        public ActionResult<IEnumerable<DelLinksOutputDto>> DelLinks(DelLinksInputDto objectParams)
        {
            // The link ids from the request object go to DelLinks. As with DeleteLinkEntries, the
            // rows are returned with 200 regardless of their content.
            var result = _editObjectSystem.DelLinks(objectParams.LinksIds)
                .ReadToEnumerable<DelLinksOutputDto>()
                .ToList();

            return Ok(result);
        }

        [MapToApiVersion("5.0")]
        [HttpPut("links")]
        [ProducesResponseType(typeof(IEnumerable<UpdLinksOutputDto>), StatusCodes.Status200OK)]
        public ActionResult<IEnumerable<UpdLinksOutputDto>> UpdLinks(UpdLinksInputDto objectParams)
        {
            // The DTO's UpdLinksInputModel is placed under UpdLinksModel of a new contract input
            // model, and the rows are read straight into output DTOs.
            var result = _editObjectSystem.UpdLinksEx(
                    new UpdLinksInputModel()
                    {
                        UpdLinksModel = objectParams.UpdLinksInputModel,
                    })
                .ReadToEnumerable<UpdLinksOutputDto>()
                .ToList();

            return Ok(result);
        }

        [MapToApiVersion("5.0")]
        [HttpPost("objects")]
        [ProducesResponseType<IEnumerable<NewObjectsOutputDto>>(StatusCodes.Status200OK)]
        public ActionResult<IEnumerable<NewObjectsOutputDto>> NewObjects(NewObjectsInputDto_V5 item)
        {
            // Only the ObjectModels list is passed on. This version 5.0 action returns the
            // contract rows read as NewObjectsOutputDto.
            var result = _editObjectSystem.NewObjects(item.ObjectModels)
                .ReadToEnumerable<NewObjectsOutputDto>()
                .ToList();

            return Ok(result);
        }
    }
}
