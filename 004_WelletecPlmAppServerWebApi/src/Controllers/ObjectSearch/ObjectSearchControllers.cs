/*
 * Serves object search over HTTP through a chain of versioned controllers. Each action forwards
 * fields of the request DTO to the injected IObjectSearchContract and turns the result into output
 * DTOs through ReadToEnumerable. V2 inherits V1's actions unchanged, and V3 inherits both and adds
 * a validated simple search plus a 4.0/5.0 context search. Each constructor hands the contract
 * down to V1, which stores it in the shared protected field.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectSearch;
using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ObjectSearch {

    [Route("api/ObjectSearch")]
    [ApiVersion("1.0")]
    [Tags(nameof(ObjectSearch))]
    public class ObjectSearchControllerV1 : ApiController {

        /// <summary>
        /// Assigned only in V1's constructor and read by the actions of every derived controller.
        /// </summary>
        protected readonly IObjectSearchContract _objectSearchSystem;

        public ObjectSearchControllerV1(IObjectSearchContract objectSearchSystem) {
            _objectSearchSystem = objectSearchSystem;
        }

        
        [TestCoverage(new string[] { })]
        [HttpPost("find-objects-in-context-2")]
        public IEnumerable<FindObjectsInContext2OutputDto> FindObjectsInContext2([FromBody] FindObjectsInContext2InputDto objectParams) {

            // Passes context, scheme and parameter in that order and returns the mapped sequence
            // without materializing it.
            return _objectSearchSystem.FindObjectsInContext2(objectParams.Context, objectParams.SchemeSearch, objectParams.Parameter)
                                                         .ReadToEnumerable<FindObjectsInContext2OutputDto>();
        }

        /// <summary>
        /// Расширенный поиск
        /// </summary>
        [Obsolete("Используй V3_FindObjectsSimple")]
        [IgnoreApiExceptVersionTo("1.0")]
        [IgnoreApiExceptVersionTo("2.0")]
        [IgnoreApiExceptVersionTo("3.0")]//Все версии, кроме 1,2 и 3 игнорируем
        [HttpPost("find-objects-simple")]
        public IEnumerable<FindObjectsSimpleOutputDto> FindObjectsSimple([FromBody] FindObjectsSimpleInputDto objectParams)
        {
            return _objectSearchSystem.FindObjectsSimple(
                objectParams.SearchText, objectParams.Options, objectParams.Attributes, objectParams.Context, objectParams.Types)
                .ReadToEnumerable<FindObjectsSimpleOutputDto>();
        }
    }

    /// <summary>
    /// Adds no actions of its own, so it exposes V1's actions under a route that carries the
    /// version segment, such as api/v2/ObjectSearch.
    /// </summary>
    [Route($"api/v{{version:apiVersion}}/{nameof(ObjectSearch)}")]
    [ApiVersion("2.0")]
    [Tags(nameof(ObjectSearch))]
    public class ObjectSearchControllerV2 : ObjectSearchControllerV1 {

        public ObjectSearchControllerV2(IObjectSearchContract objectSearchSystem) : base(objectSearchSystem) {
        }
    }

    [Tags(nameof(ObjectSearch))]
    [ApiVersion("3.0")]
    [ApiVersion("4.0")]
    [ApiVersion("5.0")]
    public class ObjectSearchControllerV3 : ObjectSearchControllerV2 {

        public ObjectSearchControllerV3(IObjectSearchContract objectSearchSystem) : base(objectSearchSystem) { }

        [ProducesResponseType<IEnumerable<V3_FindObjectsSimpleOutputDto>>(200)]
        [ProducesResponseType<string>(422)]
        [HttpPost("find-by-simple-search")]
        public ActionResult<IEnumerable<V3_FindObjectsSimpleOutputDto>> V3_FindObjectsSimple(V3_FindObjectsSimpleInputDto item) {
            // Checks that SearchVariant is a defined ObjectSearchVariants value before it is cast
            // to a number below.
            var result = EnumValidator.CheckEnum<ObjectSearchVariants>(item.SearchVariant);

            if (result.IsFailure) {
                // An undefined variant gets a 422 response carrying the validator's error text,
                // and the search is never run.
                return UnprocessableEntity(result.Error);
            }

            // The options code is the variant's numeric value plus one when key-attribute search
            // is requested. For example, a variant valued 2 with the flag set gives 3.
            var options = (int)item.SearchVariant + (item.NeedSearchByKeyAttribute ? 1 : 0);
            var searchResult = _objectSearchSystem.FindObjectsSimple(item.SearchText, options, item.Attributes, item.Context, item.Types)
                .ReadToEnumerable<V3_FindObjectsSimpleOutputDto>().ToList();
            return Ok(searchResult);
        }

        /// <summary>
        /// Uses the same route segment as V1's context search but maps only to versions 4.0 and 5.0
        /// and shapes rows as the V4 output DTO.
        /// </summary>
        [ProducesResponseType<IEnumerable<V4_FindObjectsInContext2OutputDto>>(200)]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("find-objects-in-context-2")]
        public IEnumerable<V4_FindObjectsInContext2OutputDto> FindObjectsInContext2_V4([FromBody] FindObjectsInContext2InputDto objectParams) {
            return _objectSearchSystem.FindObjectsInContext2(objectParams.Context, objectParams.SchemeSearch, objectParams.Parameter)
                .ReadToEnumerable<V4_FindObjectsInContext2OutputDto>();
        }

    }
}
