/*
 * Extends the version 1.0 view-params endpoints to API versions 2.0 to 5.0, reuses the inherited
 * contract field, and adds endpoints that treat each stored body as XML. Reads fetch rows through
 * GetViewParams, deserialize each Body with XmlConverter and drop any that come back null. The 4.0
 * and 5.0 reads then convert ViewParamsDocument into ViewParamsDocumentDto. Writes go the other
 * way: MapToDomainModel builds the model, XmlConverter serializes it, and the string goes to the
 * same NewViewParams or SetViewParamsBody that version 1.0 uses.
 */
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Controllers.ViewParams.Models;
using Welletec.Plm.AppServer.WebApi.DTO.ViewParams;
using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ViewParams
{
    [Tags("ViewParams")]
    [Route("api/v{version:apiVersion}/ViewParams")]
    [ApiVersion("2.0")]
    [ApiVersion("3.0")]
    [ApiVersion("4.0")]
    [ApiVersion("5.0")]
    public class ViewParamsControllerV2 : ViewParamsControllerV1
    {
        public ViewParamsControllerV2(IViewParamsContract viewParamsSystem) : base(viewParamsSystem)
        {
        }

        /// <summary>
        /// Returns the bodies as GetViewParams2OutputDto objects rather than raw strings. A body
        /// that deserializes to null is left out, so the list can be shorter than the number of
        /// rows found.
        /// </summary>
        [HttpGet("get-view-params-2")]
        [ProducesResponseType(200, Type = typeof(IEnumerable<GetViewParams2OutputDto>))]
        public ActionResult<IEnumerable<GetViewParams2OutputDto>> GetViewParams2(string name)
        {
            var result = _viewParamsSystem
                 .GetViewParams(name)
                 .ReadToEnumerable<GetViewParamsOutputDto>()
                 .Select(x => XmlConverter.DeserializeFromXml<GetViewParams2OutputDto>(x.Body))
                 .Where(dto => dto != null) // Фильтруем null
                 .ToList();

            return Ok(result);
        }

        /// <summary>
        /// Overloads the inherited GetTypeViewParams(string) with a version for 4.0 and 5.0 only.
        /// It takes several ids as repeated query values, for example ?typeIds=3&amp;typeIds=7.
        /// </summary>
        [HttpGet("get-types-view-params")]
        [ProducesResponseType(200, Type = typeof(IEnumerable<GetTypesViewParamsOutputDto>))]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        public ActionResult<IEnumerable<GetTypesViewParamsOutputDto>> GetTypeViewParams([FromQuery] int[] typeIds)
        {
            // For example, the ids 3, 7 and 12 become "3,7,12", so the contract receives one
            // comma-separated string in a single call.
            var strTypeIds = string.Join(',', typeIds);
            var res = _viewParamsSystem.GetTypesViewParams(strTypeIds).ReadToEnumerable<GetTypesViewParamsOutputDto>().ToList();
            return Ok(res);
        }

        [HttpPost("get-types-view-params-groups")]
        [ProducesResponseType(200, Type = typeof(IEnumerable<GetTypesViewParamsGroupsOutputDto>))]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        public ActionResult<IEnumerable<GetTypesViewParamsGroupsOutputDto>> GetTypesViewParamsGroups(IEnumerable<GetTypesViewParamsGroupsInputDto> items)
        {
            // Makes one contract call per input pair, so the output follows the input's order and
            // count, and an empty input gives an empty list. Each result repeats its TypeName and
            // ViewParamsName so callers can match it back.
            List<GetTypesViewParamsGroupsOutputDto> result = [];
            foreach (var item in items)
            {
                var viewParamsByType = _viewParamsSystem.GetTypeViewParamsGroups(item.TypeName, item.ViewParamsName).ReadToEnumerable<GetTypeViewParamsGroupsOutputDto>().ToList();
                var typesViewParamsGroupsOutputDto = new GetTypesViewParamsGroupsOutputDto()
                {
                    TypeName = item.TypeName,
                    ViewParamsName = item.ViewParamsName,
                    Roles = viewParamsByType
                };
                result.Add(typesViewParamsGroupsOutputDto);
            }
            return Ok(result);
        }

        [HttpGet("{name}")]
        [ProducesResponseType(200, Type = typeof(IEnumerable<ViewParamsDocumentDto>))]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        public ActionResult<IEnumerable<ViewParamsDocumentDto>> GetViewParams2_V4([FromRoute] string name)
        {
            // Does the same fetch as GetViewParams2 but parses each body into ViewParamsDocument.
            // The null filter must run before ConvertToDto, because that instance method would
            // otherwise be called on null.
            var result = _viewParamsSystem
                .GetViewParams(name)
                .ReadToEnumerable<GetViewParamsOutputDto>()
                .Select(x => XmlConverter.DeserializeFromXml<ViewParamsDocument>(x.Body))
                .Where(dto => dto != null)
                .Select(x => x.ConvertToDto())
                .ToList();

            return Ok(result);
        }

        [HttpPost("{name}")]
        [ProducesResponseType(200, Type = typeof(int))]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        public ActionResult<int> NewViewParams_V4([FromRoute] string name, NewViewParamsInputDto_V4 objectParams)
        {
            // The name comes from the route, and the body arrives as structured groups and items.
            // Once rebuilt and serialized, the stored text has the XML shape that
            // GetViewParams2_V4 parses back.
            var modelXml = MapToDomainModel(objectParams.Body);
            var xmlBody = XmlConverter.SerializeToXml(modelXml);
            var res = _viewParamsSystem.NewViewParams(name, xmlBody);
            return Ok(res);
        }

        [HttpPut("{name}")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        public IActionResult SetViewParams_V4([FromRoute] string name, SetViewParamsInputDto_V4 objectParams)
        {
            // Replaces the whole stored body for the name. Unlike the version 1.0 call, the new
            // body is built from DTOs rather than taken as raw text.
            var modelXml = MapToDomainModel(objectParams.NewBody);
            var xmlBody = XmlConverter.SerializeToXml(modelXml);
            _viewParamsSystem.SetViewParamsBody(name, xmlBody);
            return Ok();
        }

        /// <summary>
        /// Deep-copies the input into the XML model and keeps the order of groups and items. Groups
        /// and each group's Items are iterated directly, so they must be non-null. A null Options
        /// stays null, and the serialized item then has no Options element.
        /// </summary>
        private static ViewParamsDocument MapToDomainModel(ViewParamsBodyInputDto dto)
        {
            var doc = new ViewParamsDocument();
            foreach (var groupDto in dto.Groups)
            {
                var group = new ViewParamsGroup
                {
                    Name = groupDto.Name,
                    Type = groupDto.Type,
                    Items = new List<ViewParamsItem>()
                };

                foreach (var itemDto in groupDto.Items)
                {
                    var item = new ViewParamsItem
                    {
                        Name = itemDto.Name,
                        Type = itemDto.Type,
                        Mode = itemDto.Mode,
                        Options = itemDto.Options == null ? null : new ViewParamsOptions
                        {
                            PropertiesType = itemDto.Options.PropertiesType,
                            LinkParamName = itemDto.Options.LinkParamName,
                            LinkParamType = itemDto.Options.LinkParamType,
                            LinkParamRevers = itemDto.Options.LinkParamRevers,
                            LinkViewParams = itemDto.Options.LinkViewParams,
                        }
                    };
                    group.Items.Add(item);
                }

                doc.Groups.Add(group);
            }

            return doc;
        }
    }
}
