/*
 * Serves API version 1.0 under api/RouteItems. Its one GET action turns a comma-separated list of
 * stage ids into an int array and passes it to the injected route-items contract. It returns the
 * contract's result, read into GetStageAttachedObjectKindsOutputDto objects, with 200 OK. Derived
 * version controllers reuse the contract field and this action.
 */
using System.Linq;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.RouteItems
{
    [Tags("RouteItems")]
    [Route("api/RouteItems")]
    [ApiVersion("1.0")]
    public class RouteItemsControllerV1 : ApiController
    {
        /// <summary>
        /// Protected so the derived version controllers call the same contract instance.
        /// </summary>
        protected readonly IRouteItemsContract _routeItemsSystem;

        public RouteItemsControllerV1(IRouteItemsContract routeItemsSystem)
        {
            _routeItemsSystem = routeItemsSystem;
        }

        /// <summary>
        /// Возвращает перечень классов ТИД для указанных стадий жизненного цикла
        /// </summary>
        /// <param name="stageIds">Идентификатоы стадий жизненного цикла, для которых определяются классы ТИД</param>
        [HttpGet]
        [Route("get-stage-attached-object-kinds")]
        public IActionResult GetStageAttachedObjectKinds(string stageIds)
        {
            if (string.IsNullOrEmpty(stageIds))
            {
                return BadRequest();
            }

            // Each piece is trimmed before parsing, so "3, 7,12" becomes [3, 7, 12]. A non-numeric
            // or empty piece, as in "3,,7", makes int.Parse throw a FormatException rather than
            // return 400.
            var ids = stageIds.Split(',')
                .Select(id => int.Parse(id.Trim()))
                .ToArray();

            if (ids.Length == 0)
            {
                return BadRequest();
            }

            var stageAttachedObjectKinds = _routeItemsSystem.GetStageAttachedObjectKinds(ids).ReadToEnumerable<GetStageAttachedObjectKindsOutputDto>();

            return Ok(stageAttachedObjectKinds);
        }
    }
}
