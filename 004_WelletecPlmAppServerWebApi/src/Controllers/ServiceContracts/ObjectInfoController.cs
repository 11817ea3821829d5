/*
 * Exposes a versioned HTTP API over two injected contracts. Most actions forward their query or
 * body values to one method of the object-info contract, read the result into a sequence of
 * response DTOs with ReadToEnumerable, and return it with a 200 status. Several actions take a
 * numeric mode or a pair of flags. These either pick the DTO shape that fits the rows for that
 * case or answer 400 for values they do not handle. A few actions do more: they batch one call per
 * body item, decode byte text through code page 1251, fill fields the contract does not return, or
 * chain an attribute lookup into a search on the second contract. The only state is the two
 * contract references set in the constructor.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts
{
    /// <summary>
    /// The [controller] token resolves to the class name without its Controller suffix, so every
    /// route here starts with api/ObjectInfo/. ApiController switches on automatic 400 responses
    /// for invalid models and infers body binding for complex parameters.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiVersion("1.0")]
    public class ObjectInfoController : ApiController
    {
        /// <summary>
        /// Protected, so derived controllers can make the same calls. Both fields are readonly and
        /// are assigned only in the constructor.
        /// </summary>
        protected readonly IObjectInfoContract _objectInfoSystem;
        /// <summary>
        /// Used only by GetObjectsForVirtualFolder, to run the context search built from a folder's
        /// ExpandParams text.
        /// </summary>
        private readonly IObjectSearchContract _objectSearchSystem;

        public ObjectInfoController(IObjectInfoContract objectInfoSystem,
                                    IObjectSearchContract objectSearchSystem)
        {
            // Failing here turns a missing contract into an ArgumentNullException when the
            // controller is constructed, instead of a null reference during a request.
            _objectInfoSystem = objectInfoSystem ?? throw new ArgumentNullException(nameof(objectInfoSystem));
            _objectSearchSystem = objectSearchSystem ?? throw new ArgumentNullException(nameof(objectSearchSystem));
        }

        /// <summary>
        /// Single entry point for both link modes. The mode selects the DTO type the rows are read
        /// into and is also passed to the contract, so mode 2 reads mode-2 rows as
        /// GetInfoAboutLinkMode2OutputDto. Any other value, such as 0 or 3, returns 400 without
        /// calling the contract.
        /// </summary>
        [HttpGet("get-info-about-link")]
        public IActionResult GetInfoAboutLink(int idLink, int mode)
        {
            return mode switch
            {
                1 => GetInfoAboutLink<GetInfoAboutLinkMode1OutputDto>(idLink, mode),
                2 => GetInfoAboutLink<GetInfoAboutLinkMode2OutputDto>(idLink, mode),
                _ => BadRequest(),
            };
        }

        [HttpGet("get-info-about-link-mode-1")]
        public IActionResult GetInfoAboutLinkMode1(int idLink)
        {
            // Same contract call as the dispatcher with mode 1. Here the route fixes the mode, so
            // there is no 400 branch.
            var result = _objectInfoSystem.GetInfoAboutLink(idLink, 1).ReadToEnumerable<GetInfoAboutLinkMode1OutputDto>();
            return Ok(result);
        }
        /// <summary>
        /// Mode-2 counterpart. The literal 2 and the Mode2 DTO type are paired by hand, so a change
        /// to one needs the other.
        /// </summary>
        [HttpGet("get-info-about-link-mode-2")]
        public IActionResult GetInfoAboutLinkMode2(int idLink)
        {
            var result = _objectInfoSystem.GetInfoAboutLink(idLink, 2).ReadToEnumerable<GetInfoAboutLinkMode2OutputDto>();
            return Ok(result);
        }

        /// <summary>
        /// Routes the mode to the matching fixed-mode action by a direct method call, so that
        /// action's route attribute plays no part. Only the fifteen listed modes are served. Gaps
        /// such as 1, 4 to 6, 14, 17, 18 or 21 answer 400 before the contract is touched.
        /// </summary>
        [HttpGet("get-info-about-version")]
        public IActionResult GetInfoAboutVersion(string typeName, string productName, string versionNumber, int idVersion, int mode)
        {
            return mode switch
            {
                2 => GetInfoAboutVersionMode2(typeName, productName, versionNumber, idVersion),
                3 => GetInfoAboutVersionMode3(typeName, productName, versionNumber, idVersion),
                7 => GetInfoAboutVersionMode7(typeName, productName, versionNumber, idVersion),
                8 => GetInfoAboutVersionMode8(typeName, productName, versionNumber, idVersion),
                9 => GetInfoAboutVersionMode9(typeName, productName, versionNumber, idVersion),
                10 => GetInfoAboutVersionMode10(typeName, productName, versionNumber, idVersion),
                11 => GetInfoAboutVersionMode11(typeName, productName, versionNumber, idVersion),
                12 => GetInfoAboutVersionMode12(typeName, productName, versionNumber, idVersion),
                13 => GetInfoAboutVersionMode13(typeName, productName, versionNumber, idVersion),
                15 => GetInfoAboutVersionMode15(typeName, productName, versionNumber, idVersion),
                16 => GetInfoAboutVersionMode16(typeName, productName, versionNumber, idVersion),
                19 => GetInfoAboutVersionMode19(typeName, productName, versionNumber, idVersion),
                20 => GetInfoAboutVersionMode20(typeName, productName, versionNumber, idVersion),
                22 => GetInfoAboutVersionMode22(typeName, productName, versionNumber, idVersion),
                23 => GetInfoAboutVersionMode23(typeName, productName, versionNumber, idVersion),
                _ => BadRequest(),
            };
        }

        /// <summary>
        /// Each mode-N action passes the same four identifying values plus its own literal mode,
        /// then reads the rows into the DTO named for that mode. The literal and the DTO type are
        /// the only differences between these actions.
        /// </summary>
        [HttpGet("get-info-about-version-mode-2")]
        public IActionResult GetInfoAboutVersionMode2(string typeName, string productName, string versionNumber, int idVersion)
        {
            var result = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 2).ReadToEnumerable<GetInfoAboutVersionMode2OutputDto>();
            return Ok(result);
        }

        [HttpGet("get-info-about-version-mode-3")]
        public IActionResult GetInfoAboutVersionMode3(string typeName, string productName, string versionNumber, int idVersion)
        {
            var result = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 3).ReadToEnumerable<GetInfoAboutVersionMode3OutputDto>();
            return Ok(result);
        }

        [HttpGet("get-info-about-version-mode-7")]
        public IActionResult GetInfoAboutVersionMode7(string typeName, string productName, string versionNumber, int idVersion)
        {
            // Mode 7 goes through a dedicated contract method rather than GetInfoAboutVersion with
            // 7. Its out value is discarded, so only the returned table reaches the client.
            var result = _objectInfoSystem
                .GetInfoAboutVersion7AsDataTable(typeName, productName, versionNumber, idVersion, out _)
                .ReadToEnumerable<GetInfoAboutVersionMode7OutputDto>();
            return Ok(result);
        }

        /// <summary>
        /// Batch form of mode 7. It makes one contract call per body item, in input order. Items
        /// with VersionId 10 and 11 give two entries, DocumentId 10 then 11, each holding its own
        /// file rows. An empty array yields an empty list. An exception from any single call ends
        /// the whole request, because nothing here catches it.
        /// </summary>
        [HttpPost("get-info-about-versions-mode-7")]
        public ActionResult<GetInfoAboutVersionsMode7OutputDto> GetInfoAboutVersionsMode7([FromBody] IEnumerable<GetInfoAboutVersionsMode7InputDto> objectParams)
        {
            var result = new List<GetInfoAboutVersionsMode7OutputDto>();

            foreach (var obj in objectParams)
            {
                // The second output is discarded here exactly as in the single-version mode 7
                // action.
                var fileInfo = _objectInfoSystem
                .GetInfoAboutVersion7AsDataTable(obj.TypeName, obj.ProductName, obj.VersionNumber, obj.VersionId, out _)
                .ReadToEnumerable<GetInfoAboutVersionMode7OutputDto>();

                // DocumentId echoes the requested id rather than anything read from the rows, so
                // every input item produces exactly one entry, whatever the contract returns for
                // it.
                result.Add(new GetInfoAboutVersionsMode7OutputDto
                {
                    DocumentId = obj.VersionId,
                    FileInfoCollection = fileInfo
                });
            }

            return Ok(result);
        }

        [HttpGet("get-info-about-version-mode-8")]
        public IActionResult GetInfoAboutVersionMode8(string typeName, string productName, string versionNumber, int idVersion)
        {
            var result = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 8).ReadToEnumerable<GetInfoAboutVersionMode8OutputDto>();
            return Ok(result);
        }

        [TestCoverage]
        [HttpGet("get-info-about-version-mode-9")]
        public IActionResult GetInfoAboutVersionMode9(string typeName, string productName, string versionNumber, int idVersion)
        {
            var result = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 9).ReadToEnumerable<GetInfoAboutVersionMode9OutputDto>();
            return Ok(result);
        }

        [HttpGet("get-info-about-version-mode-10")]
        public IActionResult GetInfoAboutVersionMode10(string typeName, string productName, string versionNumber, int idVersion)
        {
            var result = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 10).ReadToEnumerable<GetInfoAboutVersionMode10OutputDto>();
            return Ok(result);
        }

        [HttpGet("get-info-about-version-mode-11")]
        public IActionResult GetInfoAboutVersionMode11(string typeName, string productName, string versionNumber, int idVersion)
        {
            var result = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 11).ReadToEnumerable<GetInfoAboutVersionMode11OutputDto>();
            return Ok(result);
        }

        [TestCoverage]
        [HttpGet("get-info-about-version-mode-12")]
        public IActionResult GetInfoAboutVersionMode12(string typeName, string productName, string versionNumber, int idVersion)
        {
            var result = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 12).ReadToEnumerable<GetInfoAboutVersionMode12OutputDto>();
            return Ok(result);
        }

        [HttpGet("get-info-about-version-mode-13")]
        public IActionResult GetInfoAboutVersionMode13(string typeName, string productName, string versionNumber, int idVersion)
        {
            var result = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 13).ReadToEnumerable<GetInfoAboutVersionMode13OutputDto>();
            return Ok(result);
        }

        [HttpGet("get-info-about-version-mode-15")]
        public IActionResult GetInfoAboutVersionMode15(string typeName, string productName, string versionNumber, int idVersion)
        {
            var result = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 15).ReadToEnumerable<GetInfoAboutVersionMode15OutputDto>();
            return Ok(result);
        }

        [HttpGet("get-info-about-version-mode-16")]
        public IActionResult GetInfoAboutVersionMode16(string typeName, string productName, string versionNumber, int idVersion)
        {
            var result = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 16).ReadToEnumerable<GetInfoAboutVersionMode16OutputDto>();
            return Ok(result);
        }

        [HttpGet("get-info-about-version-mode-19")]
        public IActionResult GetInfoAboutVersionMode19(string typeName, string productName, string versionNumber, int idVersion)
        {
            var result = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 19).ReadToEnumerable<GetInfoAboutVersionMode19OutputDto>();
            return Ok(result);
        }

        [HttpGet("get-info-about-version-mode-20")]
        public IActionResult GetInfoAboutVersionMode20(string typeName, string productName, string versionNumber, int idVersion)
        {
            var result = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 20).ReadToEnumerable<GetInfoAboutVersionMode20OutputDto>();
            return Ok(result);
        }

        [HttpGet("get-info-about-version-mode-22")]
        public IActionResult GetInfoAboutVersionMode22(string typeName, string productName, string versionNumber, int idVersion)
        {
            var result = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 22).ReadToEnumerable<GetInfoAboutVersionMode22OutputDto>();
            return Ok(result);
        }

        [HttpGet("get-info-about-version-mode-23")]
        public IActionResult GetInfoAboutVersionMode23(string typeName, string productName, string versionNumber, int idVersion)
        {
            var result = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 23).ReadToEnumerable<GetInfoAboutVersionMode23OutputDto>();
            return Ok(result);
        }

        /// <summary>
        /// The contract's result is cast to int, so clients receive its numeric value. A bare int
        /// return is serialized by ASP.NET Core with a 200 status.
        /// </summary>
        [HttpGet("exists-object")]
        public int ExistsObject(string typeName, string productName, string versionNumber, int idVersion) => (int)_objectInfoSystem.ExistsObject(typeName, productName, versionNumber, idVersion);

        /// <summary>
        /// From here on, most actions are pass-throughs. Arguments go unchanged to the contract
        /// method of the same name and the result is read into the action's output DTO. Id lists
        /// and other strings are forwarded as given, with no parsing or validation in this
        /// controller.
        /// </summary>
        [HttpGet("get-prop-objects-2")]
        public IEnumerable<GetPropObjects2OutputDto> GetPropObjects2(string ids, int parameter)
        {
            return _objectInfoSystem.GetPropObjects2(ids, parameter).ReadToEnumerable<GetPropObjects2OutputDto>();
        }

        [HttpGet("get-links")]
        public IEnumerable<GetLinksOutputDto> GetLinks(int idVersion1, int idVersion2)
        {
            return _objectInfoSystem.GetLinks(idVersion1, idVersion2).ReadToEnumerable<GetLinksOutputDto>();
        }

        [HttpGet("get-link-attributes")]
        public IEnumerable<GetLinkAttributesOutputDto> GetLinkAttributes(int idNAU)
        {
            return _objectInfoSystem.GetLinkAttributes(idNAU).ReadToEnumerable<GetLinkAttributesOutputDto>();
        }

        [HttpGet("get-state-next-states-ex")]
        public IEnumerable<GetStateNextStatesExOutputDto> GetStateNextStatesEx(int objectId)
        {
            return _objectInfoSystem.GetStateNextStatesEx(objectId).ReadToEnumerable<GetStateNextStatesExOutputDto>();
        }

        [HttpGet("get-project-list-2")]
        public IEnumerable<GetProjectList2OutputDto> GetProjectList2(int parameters)
        {
            return _objectInfoSystem.GetProjectList2(parameters).ReadToEnumerable<GetProjectList2OutputDto>();
        }

        /// <summary>
        /// Hidden from the generated API description and marked obsolete, but the route still
        /// answers. For idVersion 0 the rows are read with the project-list shape and each one is
        /// converted through ConvertToGetTree2OutputDto, so the root call returns the same DTO type
        /// as a real tree. Any other id reads tree rows directly.
        /// </summary>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete]
        [HttpGet("get-tree-2")]
        public IEnumerable<GetTree2OutputDto> GetTree2(int idVersion, string linkTypes, int parameters)
        {
            if (idVersion == 0)
            {
                return _objectInfoSystem
                    .GetTree2(idVersion, linkTypes, parameters)
                    .ReadToEnumerable<GetProjectList2OutputDto>()
                    .Select(x => x.ConvertToGetTree2OutputDto())
                    .ToList();
            }
            
            // ToList makes both branches return a materialized list, so the contract result is
            // fully read before the action returns.
            return _objectInfoSystem.GetTree2(idVersion, linkTypes, parameters).ReadToEnumerable<GetTree2OutputDto>().ToList();
        }

        /// <summary>
        /// No [FromBody] is written. Under ApiController, a complex parameter on this POST is still
        /// bound from the request body by inference.
        /// </summary>
        [HttpPost("find-path")]
        public IEnumerable<FindPathOutputDto> FindPath(FindPathInputDto objectParams)
        {
            return _objectInfoSystem.FindPath(objectParams.typeName, objectParams.productName, objectParams.versionNumber, objectParams.idVersion, objectParams.context).ReadToEnumerable<FindPathOutputDto>();
        }

        /// <summary>
        /// Hidden from the API description and obsolete in the same way as GetTree2, yet still
        /// routable.
        /// </summary>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete]
        [HttpGet("get-linked-fast-2")]
        public IEnumerable<GetLinkedFast2OutputDto> GetLinkedFast2(int idVersion, string linkType, bool inverse)
        {
            return _objectInfoSystem.GetLinkedFast2(idVersion, linkType, inverse).ReadToEnumerable<GetLinkedFast2OutputDto>();
        }

        [HttpGet("get-link-attributes-2")]
        public IEnumerable<GetLinkAttributes2OutputDto> GetLinkAttributes2(int idLink, int mode)
        {
            return _objectInfoSystem.GetLinkAttributes2(idLink, mode).ReadToEnumerable<GetLinkAttributes2OutputDto>();
        }

        [HttpGet("get-attributes-values-2")]
        public IEnumerable<GetAttributesValues2OutputDto> GetAttributesValues2(string ids, string attrIds)
        {
            // Each row's Value goes through HtmlEncode before the list is returned. The POST
            // overload below applies the same step, so both routes return the same text for the
            // same ids.
            return _objectInfoSystem.GetAttributesValues2(ids, attrIds).ReadToEnumerable<GetAttributesValues2OutputDto>().HtmlEncode(m => m.Value);
        }

        /// <summary>
        /// Shares its route with the GET and is told apart by verb. The two id strings come from
        /// the JSON body instead of the query string.
        /// </summary>
        [HttpPost("get-attributes-values-2")]
        public IEnumerable<GetAttributesValues2OutputDto> GetAttributesValues2([FromBody] GetAttributesValues2InputDto objectParams)
        {
            return _objectInfoSystem.GetAttributesValues2(objectParams.Ids, objectParams.AttrIds).ReadToEnumerable<GetAttributesValues2OutputDto>().HtmlEncode(m => m.Value);
        }

        /// <summary>
        /// Whatever the contract call produces is not inspected. The client gets an empty 200
        /// whenever the call returns, and an error only if it throws.
        /// </summary>
        [HttpPost("load-ids")]
        public IActionResult LoadIds([FromBody] LoadsIdsInputDto objectParams)
        {
            _objectInfoSystem.LoadIds(objectParams.Ids, objectParams.Mode);
            return Ok();
        }

        /// <summary>
        /// ProducesResponseType documents the base DTO, while the body holds the mode-specific
        /// subtype chosen below. Modes 1 and 2 each pick their own subclass. Any other mode gets
        /// 400 without a contract call.
        /// </summary>
        [HttpGet("get-attributes-values")]
        [ProducesResponseType(typeof(IEnumerable<GetAttributesValuesOutputDto>), StatusCodes.Status200OK)]
        public IActionResult GetAttributesValues(string attributes, int mode, int parameters)
        {
            return mode switch
            {
                1 => GetAttributesValuesCommon<GetAttributesValuesMode1OutputDto>(attributes, mode, parameters),
                2 => GetAttributesValuesCommon<GetAttributesValuesMode2OutputDto>(attributes, mode, parameters),
                _ => BadRequest(),
            };
        }

        [HttpGet("check-unique-name")]
        public IEnumerable<CheckUniqueNameOutputDto> CheckUniqueName(string typeName, string productName)
        {
            return _objectInfoSystem.CheckUniqueName(typeName, productName).ReadToEnumerable<CheckUniqueNameOutputDto>();
        }

        /// <summary>
        /// The contract returns the text as bytes in Text. Each row also gets Text1251, the bytes
        /// decoded with code page 1251. On .NET Core that code page is available only after a
        /// code-pages encoding provider has been registered; without one, GetEncoding throws.
        /// </summary>
        [HttpGet("get-attr-plain-text-value")]
        public IEnumerable<GetAttrPlainTextValue1251OutputDto> GetAttrPlainTextValue(int idVersion, string attrName, int idLink)
        {
            // Materializing before the loop means the objects that receive Text1251 are the same
            // instances that are returned, regardless of whether ReadToEnumerable reads lazily.
            var outputContent = _objectInfoSystem.GetAttrPlainTextValue(idVersion, attrName, idLink).ReadToEnumerable<GetAttrPlainTextValue1251OutputDto>().ToList();

            foreach (var content in outputContent)
            {
                content.Text1251 = Encoding.GetEncoding(1251).GetString(content.Text);
            }

            return outputContent;
        }

        /// <summary>
        /// Batch form of the GET above, with the same per-row decoding. All rows go into one flat
        /// list in input order. This action adds nothing to show which input produced a row.
        /// </summary>
        [HttpPost("get-attr-plain-text-value")]
        [ProducesResponseType(typeof(IEnumerable<GetAttrPlainTextValue1251OutputDto>), StatusCodes.Status200OK)]
        public IEnumerable<GetAttrPlainTextValue1251OutputDto> GetAttrPlainTextValue([FromBody] IEnumerable<GetAttrPlainTextValueInputDto> objectParams)
        {
            var result = new List<GetAttrPlainTextValue1251OutputDto>();

            foreach (var objParam in objectParams)
            {
                var outputContent = _objectInfoSystem.GetAttrPlainTextValue(objParam.IdVersion, objParam.AttrName, objParam.IdLink).ReadToEnumerable<GetAttrPlainTextValue1251OutputDto>().ToList();

                foreach (var content in outputContent)
                {
                    content.Text1251 = Encoding.GetEncoding(1251).GetString(content.Text);
                }

                result.AddRange(outputContent);
            }


            return result;
        }

        [HttpGet("get-attr-image-value-by-id")]
        public IEnumerable<GetAttrImageValueByIdOutputDto> GetAttrImageValueById(int idVersion, string attrName, int idLink)
        {
            return _objectInfoSystem.GetAttrImageValueById(idVersion, attrName, idLink).ReadToEnumerable<GetAttrImageValueByIdOutputDto>();
        }

        [HttpGet("get-version-list-2")]
        public IEnumerable<GetVersionList2OutputDto> GetVersionList2(int idType, string product)
        {
            return _objectInfoSystem.GetVersionList2(idType, product).ReadToEnumerable<GetVersionList2OutputDto>();
        }

        /// <summary>
        /// Chooses the row shape from the request values, not from the result. idVersion 0 always
        /// reads project-list rows, whatever the flags. Otherwise the flags select Mode1 when both
        /// are false, Mode2 when both are true, and Mode3 for fullLink without grouping.
        /// </summary>
        [HttpGet("get-linked-objects-2")]
        public IActionResult GetLinkedObjects2(int idVersion, string linkType, bool inverse, bool fullLink, bool groupByProduct)
        {
            if (idVersion == 0)
            {
                var result = _objectInfoSystem.GetLinkedObjects2(idVersion, linkType, inverse, fullLink, groupByProduct).ReadToEnumerable<GetProjectList2OutputDto>();
                return Ok(result);
            }

            if (fullLink == false && groupByProduct == false)
            {
                var result = _objectInfoSystem.GetLinkedObjects2(idVersion, linkType, inverse, fullLink, groupByProduct).ReadToEnumerable<GetLinkedObjects2Mode1OutputDto>();
                return Ok(result);
            }

            if (fullLink == true && groupByProduct == true)
            {
                var result = _objectInfoSystem.GetLinkedObjects2(idVersion, linkType, inverse, fullLink, groupByProduct).ReadToEnumerable<GetLinkedObjects2Mode2OutputDto>();
                return Ok(result);
            }

            if (fullLink == true && groupByProduct == false)
            {
                var result = _objectInfoSystem.GetLinkedObjects2(idVersion, linkType, inverse, fullLink, groupByProduct).ReadToEnumerable<GetLinkedObjects2Mode3OutputDto>();
                return Ok(result);
            }

            // Only one combination reaches this line: a non-zero id with fullLink false and
            // groupByProduct true, for example idVersion 5. It answers 400 and the contract is
            // never called.
            return BadRequest();
        }

        /// <summary>
        /// Fixed-flag versions of GetLinkedObjects2. Mode 1 passes false/false, mode 2 true/true
        /// and mode 3 true/false, each matching the dispatcher's branch for the same DTO. The flag
        /// literals must stay in step with those branches.
        /// </summary>
        [HttpGet("get-linked-objects-2-mode-1")]
        public IEnumerable<GetLinkedObjects2Mode1OutputDto> GetLinkedObjects2Mode1(int idVersion, string linkType, bool inverse)
        {
            return _objectInfoSystem.GetLinkedObjects2(idVersion, linkType, inverse, false, false).ReadToEnumerable<GetLinkedObjects2Mode1OutputDto>().ToList();
        }

        [HttpGet("get-linked-objects-2-mode-2")]
        public IEnumerable<GetLinkedObjects2Mode2OutputDto> GetLinkedObjects2Mode2(int idVersion, string linkType, bool inverse)
        {
            return _objectInfoSystem.GetLinkedObjects2(idVersion, linkType, inverse, true, true).ReadToEnumerable<GetLinkedObjects2Mode2OutputDto>().ToList();
        }

        [HttpGet("get-linked-objects-2-mode-3")]
        public IEnumerable<GetLinkedObjects2Mode3OutputDto> GetLinkedObjects2Mode3(int idVersion, string linkType, bool inverse)
        {
            return _objectInfoSystem.GetLinkedObjects2(idVersion, linkType, inverse, true, false).ReadToEnumerable<GetLinkedObjects2Mode3OutputDto>();
        }

        [HttpGet("get-linked-objects-2-mode-4")]
        public IEnumerable<GetProjectList2OutputDto> GetLinkedObjects2Mode4()
        {
            // The literal 0 and the empty link type reproduce the dispatcher's idVersion 0 branch,
            // which is why the rows are read as project-list DTOs.
            return _objectInfoSystem.GetLinkedObjects2(0, "", false, false, false).ReadToEnumerable<GetProjectList2OutputDto>();
        }

        [HttpGet("get-project-list")]
        public IEnumerable<GetProjectListOutputDto> GetProjectList()
        {
            return _objectInfoSystem.GetProjectList().ReadToEnumerable<GetProjectListOutputDto>();
        }

        [HttpGet("get-version-list")]
        public IEnumerable<GetVersionListOutputDto> GetVersionList(string typeName, string productName)
        {
            return _objectInfoSystem.GetVersionList(typeName, productName).ReadToEnumerable<GetVersionListOutputDto>();
        }

        [HttpGet("get-attr-image-value")]
        public IEnumerable<GetAttrImageValueOutputDto> GetAttrImageValue(string typeName, string productName, string versionNumber, string attrName, int idLink)
        {
            return _objectInfoSystem.GetAttrImageValue(typeName, productName, versionNumber, attrName, idLink).ReadToEnumerable<GetAttrImageValueOutputDto>();
        }

        [HttpGet("get-prop-objects")]
        public IEnumerable<GetPropObjectsOutputDto> GetPropObjects(string objectList, int parameters)
        {
            return _objectInfoSystem.GetPropObjects(objectList, parameters).ReadToEnumerable<GetPropObjectsOutputDto>();
        }

        [HttpGet("get-project-list-ex")]
        public IEnumerable<GetProjectListExOutputDto> GetProjectListEx(bool withAttrs)
        {
            return _objectInfoSystem.GetProjectListEx(withAttrs).ReadToEnumerable<GetProjectListExOutputDto>();
        }

        [HttpGet("get-exists-attributes")]
        public IEnumerable<GetExistsAttributesOutputDto> GetExistsAttributes(int mode)
        {
            return _objectInfoSystem.GetExistsAttributes(mode).ReadToEnumerable<GetExistsAttributesOutputDto>();
        }
        
        [HttpGet("get-next-states")]
        public IEnumerable<GetNextStatesOutputDto> GetNextStates(string ids)
        {
            return _objectInfoSystem.GetNextStates(ids).ReadToEnumerable<GetNextStatesOutputDto>();
        }

        [HttpGet("get-exists-attributes-2")]
        public IEnumerable<GetExistsAttributes2OutputDto> GetExistsAttributes2(int mode, int attrMode)
        {
            return _objectInfoSystem.GetExistsAttributes2(mode, attrMode).ReadToEnumerable<GetExistsAttributes2OutputDto>();
        }

        [HttpGet("get-all-linked-objects")]
        public IEnumerable<GetAllLinkedObjectsOutputDto> GetAllLinkedObjects(string ids, int parameters)
        {
            return _objectInfoSystem.GetAllLinkedObjects(ids, parameters).ReadToEnumerable<GetAllLinkedObjectsOutputDto>();
        }

        [HttpGet("get-l-objs")]
        public IEnumerable<GetLObjsOutputDto> GetLObjs(int versionId, bool inverse)
        {
            return _objectInfoSystem.GetLObjs(versionId, inverse).ReadToEnumerable<GetLObjsOutputDto>();
        }

        [HttpGet("get-prop-objects-4")]
        public IEnumerable<GetPropObjects4OutputDto> GetPropObjects4(string objectIds)
        {
            return _objectInfoSystem.GetPropObjects4(objectIds).ReadToEnumerable<GetPropObjects4OutputDto>();
        }

        [HttpGet("get-original-attributes")]
        public IEnumerable<GetOriginalAttributesOutputDto> GetOriginalAttributes(string objectIds, string attrIds, int mode)
        {
            return _objectInfoSystem.GetOriginalAttributes(objectIds, attrIds, mode).ReadToEnumerable<GetOriginalAttributesOutputDto>();
        }

        [HttpGet("get-original-link-attributes")]
        public IEnumerable<GetOriginalLinkAttributesOutputDto> GetOriginalLinkAttributes(string linkIds, string attrIds, int mode)
        {
            return _objectInfoSystem.GetOriginalLinkAttributes(linkIds, attrIds, mode).ReadToEnumerable<GetOriginalLinkAttributesOutputDto>();
        }

        [HttpGet("get-full-tree")]
        public IEnumerable<GetFullTreeOutputDto> GetFullTree(string ids, int parameters)
        {
            return _objectInfoSystem.GetFullTree(ids, parameters).ReadToEnumerable<GetFullTreeOutputDto>();
        }

        [HttpGet("get-linked-objects-for-objects")]
        public IEnumerable<GetLinkedObjectsForObjectsOutputDto> GetLinkedObjectsForObjects(string objectsIds, string linksTypesIds, bool inverse)
        {
            return _objectInfoSystem.GetLinkedObjectsForObjects(objectsIds, linksTypesIds, inverse).ReadToEnumerable<GetLinkedObjectsForObjectsOutputDto>();
        }

        /// <summary>
        /// Body-bound twin of the GET above. The three values arrive in one JSON object instead of
        /// the query string.
        /// </summary>
        [HttpPost("get-linked-objects-for-objects")]
        public IEnumerable<GetLinkedObjectsForObjectsOutputDto> GetLinkedObjectsForObjects([FromBody] GetLinkedObjectsForObjectsInputDto objectParams)
        {
            return _objectInfoSystem.GetLinkedObjectsForObjects(objectParams.ObjectsIds, objectParams.LinksTypesIds, objectParams.Inverse).ReadToEnumerable<GetLinkedObjectsForObjectsOutputDto>();
        }

        [HttpGet("get-linked-fast")]
        public IEnumerable<GetLinkedFastOutputDto> GetLinkedFast(int idVersion, string linkType, bool inverse)
        {
            return _objectInfoSystem.GetLinkedFast(idVersion, linkType, inverse).ReadToEnumerable<GetLinkedFastOutputDto>();
        }

        /// <summary>
        /// Reuses mode 13 of GetInfoAboutVersion, passing empty type, product and version strings
        /// with each id. Every resulting DTO is stamped with the id it came from, so rows from
        /// several ids can be told apart. For ids [4, 9], the rows for 4 come first, then those for
        /// 9. SelectMany is deferred, so the contract calls run while the response is enumerated
        /// during serialization, not inside this method.
        /// </summary>
        [HttpPost]
        [Route("get-info-about-owner")]
        public IEnumerable<GetInfoAboutOwnerOutputDto> GetInfoAboutOwner(GetInfoAboutOwnerInputDto objectParams)
        {
            return objectParams.IdsVersion.SelectMany(idVersion =>
                _objectInfoSystem.GetInfoAboutVersion(string.Empty, string.Empty, string.Empty, idVersion, 13)
                                 .ReadToEnumerable<GetInfoAboutOwnerOutputDto>()
                                 .Apply(dto => dto.IdVersion = idVersion)
                );
        }

        /// <summary>
        /// Reads the object's mode-3 attribute rows. A context search runs only when ExpandAction
        /// and ExpandParams are both present and ExpandAction's value is exactly "2", using
        /// ExpandParams' decoded text. Every other case returns an empty sequence with 200.
        /// </summary>
        [HttpGet("get-objects-for-virtual-folder")]
        public IEnumerable<GetObjectsForVirtualFolderOutputDto> GetObjectsForVirtualFolder(int idVersion)
        {
            // Only the id carries information in this call. The list is materialized because it is
            // searched twice below.
            var obj = _objectInfoSystem
                .GetInfoAboutVersion(string.Empty, string.Empty, string.Empty, idVersion, 3)
                .ReadToEnumerable<GetInfoAboutVersionMode3OutputDto>()
                .ToList();

            // Names are matched after trimming and lower-casing, so " ExpandAction " matches. If a
            // name repeats, FirstOrDefault takes the first match. Values are compared as-is, so a
            // value of " 2" fails the check below.
            var expandAction = obj.FirstOrDefault(attr => attr.Name.Trim().ToLower() == "expandaction");
            var expandParams = obj.FirstOrDefault(attr => attr.Name.Trim().ToLower() == "expandparams");

            if (expandAction == null || expandParams == null || expandAction.Value != "2")
            {
                return Enumerable.Empty<GetObjectsForVirtualFolderOutputDto>();
            }

            // The ExpandParams text is fetched again through this controller's own plain-text
            // action, called directly with idLink 0, so it arrives decoded in Text1251. Only the
            // first row is used. The name is passed in this exact casing, while the presence check
            // above ignores case.
            var param = GetAttrPlainTextValue(idVersion, "ExpandParams", 0)
                            .FirstOrDefault();

            // If the plain-text call yields no row, the result is also empty, even though the
            // attribute appeared among the mode-3 rows.
            if (param == null)
            {
                return Enumerable.Empty<GetObjectsForVirtualFolderOutputDto>();
            }

            // The decoded text is the second argument. The first is an empty string and the third
            // is 0. The search rows are read directly into the folder DTO.
            return _objectSearchSystem.FindObjectsInContext2(string.Empty, param.Text1251, 0)
                                      .ReadToEnumerable<GetObjectsForVirtualFolderOutputDto>();
        }

        [HttpGet("get-child-objects-for-access-transition")]
        [ProducesResponseType(typeof(List<GetChildObjectsForAccessTransitionOutputDto>), StatusCodes.Status200OK)]
        public IActionResult GetChildObjectsForAccessTransition(int versionId)
        {
            var result = _objectInfoSystem.GetChildObjectsForAccessTransition(versionId)
                                          .ReadToEnumerable<GetChildObjectsForAccessTransitionOutputDto>()
                                          .ToList();
            return Ok(result);
        }

        [HttpGet("get-version-parents")]
        [ProducesResponseType(typeof(List<GetVersionParentsOutputDto>), StatusCodes.Status200OK)]
        public IActionResult GetVersionParents(int versionId)
        {
            var result = _objectInfoSystem.GetVersionParents(versionId)
                                          .ReadToEnumerable<GetVersionParentsOutputDto>()
                                          .ToList();
            return Ok(result);
        }

        [HttpGet("get-prop-objects-3")]
        public IEnumerable<GetPropObjects3OutputDto> GetPropObjects3(string ids, string stAttrIds)
        {
            return _objectInfoSystem.GetPropObjects3(ids, stAttrIds).ReadToEnumerable<GetPropObjects3OutputDto>();
        }

        [HttpGet("get-info-about-version-bo")]
        public ActionResult<GetInfoAboutVersionsBOOutputDto> GetInfoAboutVersionsBO(string ids)
        {
            List<GetInfoAboutVersionsBOOutputDto> result = _objectInfoSystem.GetInfoAboutVersionsBO(ids).ReadToEnumerable<GetInfoAboutVersionsBOOutputDto>().ToList();
            return Ok(result);
        }

        [TestCoverage]
        [HttpGet("get-attr-image-values")]
        public ActionResult<GetAttrImageValuesOutputDto> GetAttrImageValues(short mode, string attrName, [FromQuery] int[] ids)
        {
            // [FromQuery] on an array binds repeated keys, so ?ids=3&ids=8 gives [3, 8]. The mode
            // is bound as a short, so values outside its range fail model binding.
            var result = _objectInfoSystem.GetAttrImageValues(mode, attrName, ids).ReadToEnumerable<GetAttrImageValuesOutputDto>().ToList();
            return Ok(result);
        }

        [HttpGet("get-object-change-history")]
        public ActionResult<GetObjectChangeHistoryOutputDto> GetObjectChangeHistory(int id, string stCategories, DateTime dateFrom, DateTime dateTo, int inUser)
        {
            // The dates bind from the query. Because they are not nullable, a missing value leaves
            // default(DateTime) rather than producing an error.
            var result = _objectInfoSystem.GetObjectChangeHistory(id, stCategories, dateFrom, dateTo, inUser).ReadToEnumerable<GetObjectChangeHistoryOutputDto>().ToList();
            return Ok(result);
        }

        [HttpGet("get-version-id")]
        public ActionResult<int> GetVersionId(string typeName, string productName, string versionNumber)
        {
            var output = _objectInfoSystem.GetVersionId(typeName, productName, versionNumber);
            return Ok(output);
        }

        [HttpGet("get-tree")]
        public ActionResult<GetTreeOutputDto> GetTree(string stTypeName, string stProductName, string stVersionNumber, int inIdVersion, string stLinkTypes, bool boWithAttrs)
        {
            var result = _objectInfoSystem.GetTree(stTypeName, stProductName, stVersionNumber, inIdVersion, stLinkTypes, boWithAttrs).ReadToEnumerable<GetTreeOutputDto>().ToList();
            return Ok(result);
        }

        [HttpGet("get-linked-objects-and-files")]
        public ActionResult<GetLinkedObjectsAndFilesOutputDto> GetLinkedObjectsAndFiles(string stTypeName, string stProductName, string stVersionNumber, string stLinkType, bool boFullLink, bool boViewOnlyDocuments)
        {
            var result = _objectInfoSystem.GetLinkedObjectsAndFiles(stTypeName, stProductName, stVersionNumber, stLinkType, boFullLink, boViewOnlyDocuments).ReadToEnumerable<GetLinkedObjectsAndFilesOutputDto>().ToList();
            return Ok(result);
        }

        [HttpGet("get-linked-objects")]
        public ActionResult<GetLinkedObjectsOutputDto> GetLinkedObjects(string stTypeName, string stProductName, string stVersionNumber, string stLink, bool boInverse, bool boFullNAU, bool boGroupByProduct, bool boForTree)
        {
            var result = _objectInfoSystem.GetLinkedObjects(stTypeName, stProductName, stVersionNumber, stLink, boInverse, boFullNAU, boGroupByProduct, boForTree).ReadToEnumerable<GetLinkedObjectsOutputDto>().ToList();
            return Ok(result);
        }

        [TestCoverage]
        [HttpGet("get-linked-objects-ex")]
        public ActionResult<GetLinkedObjectsExOutputDto> GetLinkedObjectsEx(string stTypeName, string stProductName, string stVersionNumber, int inIdVersion, string stLinkType, bool boInverse, bool boFullLink, bool boGroupByProduct)
        {
            // The contract is called once, before the shape is chosen. The branches below only
            // decide how its rows are read, and they decide from the request values.
            var result = _objectInfoSystem.GetLinkedObjectsEx(stTypeName, stProductName, stVersionNumber, inIdVersion, stLinkType, boInverse, boFullLink, boGroupByProduct);

            List<GetLinkedObjectsExOutputDto> output;

            // Root case: all three names are null, empty or whitespace, and the id is 0. This
            // check comes first, so the flags are ignored here; all-blank names with boFullLink
            // true still take this branch. Assembly and MeasureId are set to null, and
            // MinQuantity, MaxQuantity and UsAge to 0.
            if (string.IsNullOrWhiteSpace(stTypeName) && string.IsNullOrWhiteSpace(stProductName) && string.IsNullOrWhiteSpace(stVersionNumber) && inIdVersion == 0)
            {
                output = result.ReadToEnumerable<GetProjectListExOutputDto>()
                               .Select(x => new GetLinkedObjectsExOutputDto
                               {
                                   VersionId = x.IdVersion,
                                   Type = x.Type,
                                   Document = x.Document,
                                   State = x.State,
                                   Product = x.Product,
                                   Version = x.Version,
                                   Assembly = null,
                                   MinQuantity = 0,
                                   MaxQuantity = 0,
                                   MeasureId = null,
                                   UsAge = 0,
                                   AccessLevel = x.AccessLevel,
                                   Label = x.Label,
                                   LabelName = x.LabelName,
                                   Locked = x.Locked,
                               })
                               .ToList();
            }
            else if (boFullLink)
            {
                // Full links with product grouping form the only shape that carries Assembly. Both
                // full-link shapes copy MeasureGuid into MeasureId and UsageVersionId into UsAge.
                // Example: boFullLink true with boGroupByProduct false reads GetLinkedThroughDao
                // rows and leaves Assembly null.
                if (boGroupByProduct)
                {
                    // Document turns the row's IsDocument flag into 1 or 0, the integer form the
                    // output uses in every branch.
                    output = result.ReadToEnumerable<GetLinkedThrough1Dao>()
                                   .Select(x => new GetLinkedObjectsExOutputDto
                                   {
                                       VersionId = x.VersionId,
                                       Type = x.TypeName,
                                       Document = x.IsDocument ? 1 : 0,
                                       State = x.StateName,
                                       Product = x.ProductName,
                                       Version = x.Version,
                                       Assembly = x.Assembly,
                                       MinQuantity = x.MinQuantity,
                                       MaxQuantity = x.MaxQuantity,
                                       MeasureId = x.MeasureGuid,
                                       UsAge = x.UsageVersionId,
                                       AccessLevel = x.AccessLevel,
                                       Label = x.Label,
                                       LabelName = x.LabelName,
                                       Locked = x.Locked,
                                   })
                                   .ToList();
                }
                else
                {
                    output = result.ReadToEnumerable<GetLinkedThroughDao>()
                                   .Select(x => new GetLinkedObjectsExOutputDto
                                   {
                                       VersionId = x.VersionId,
                                       Type = x.TypeName,
                                       Document = x.IsDocument ? 1 : 0,
                                       State = x.StateName,
                                       Product = x.ProductName,
                                       Version = x.Version,
                                       Assembly = null,
                                       MinQuantity = x.MinQuantity,
                                       MaxQuantity = x.MaxQuantity,
                                       MeasureId = x.MeasureGuid,
                                       UsAge = x.UsageVersionId,
                                       AccessLevel = x.AccessLevel,
                                       Label = x.Label,
                                       LabelName = x.LabelName,
                                       Locked = x.Locked,
                                   })
                                   .ToList();              
                }
            }
            else
            {
                // Plain links keep the quantities, but this mapping sets MeasureId to null and
                // UsAge to 0. boGroupByProduct changes nothing in the mapping here, though it was
                // still passed to the contract.
                output = result.ReadToEnumerable<GetLinkedObjectsDao>()
                               .Select(x => new GetLinkedObjectsExOutputDto
                               {
                                   VersionId = x.VersionId,
                                   Type = x.TypeName,
                                   Document = x.IsDocument ? 1 : 0,
                                   State = x.StateName,
                                   Product = x.ProductName,
                                   Version = x.Version,
                                   Assembly = null,
                                   MinQuantity = x.MinQuantity,
                                   MaxQuantity = x.MaxQuantity,
                                   MeasureId = null,
                                   UsAge = 0,
                                   AccessLevel = x.AccessLevel,
                                   Label = x.Label,
                                   LabelName = x.LabelName,
                                   Locked = x.Locked,
                               })
                               .ToList();
            }

            return Ok(output);
        }

        [TestCoverage]
        [HttpGet("get-linked-objects-attrs-for-objects")]
        public ActionResult<GetLinkedObjectsAttrsForObjectsOutputDto> GetLinkedObjectsAttrsForObjects(string stIds, string stLinksTypesIds, string stAttrsIds, bool boInverse)
        {
            var result = _objectInfoSystem.GetLinkedObjectsAttrsForObjects(stIds, stLinksTypesIds, stAttrsIds, boInverse).ReadToEnumerable<GetLinkedObjectsAttrsForObjectsOutputDto>().ToList();
            return Ok(result);
        }

        #region Private

        /// <summary>
        /// Generic reader behind the link dispatcher. T is constrained to a reference type and the
        /// mode is forwarded unchanged, so the caller alone keeps the mode and T consistent.
        /// </summary>
        private OkObjectResult GetInfoAboutLink<T>(int inputIdLink, int inputMode) where T : class
        {
            var result = _objectInfoSystem.GetInfoAboutLink(inputIdLink, inputMode).ReadToEnumerable<T>();
            return Ok(result);
        }

        /// <summary>
        /// The constraint to GetAttributesValuesOutputDto is what lets the HtmlEncode selector
        /// reach Value on each mode-specific subtype.
        /// </summary>
        private IActionResult GetAttributesValuesCommon<T>(string attributes, int mode, int parameters) where T : GetAttributesValuesOutputDto
        {
            var result = _objectInfoSystem.GetAttributesValues(attributes, mode, parameters).ReadToEnumerable<T>().HtmlEncode(m => m.Value);
            return Ok(result);
        }

        #endregion
    }
}
