/*
 * Serves a GET endpoint that turns a comma-separated list of stage codes into integers, passes
 * them to the injected route-items contract, and returns the resulting table read as
 * GetStageAttachedObjectKindsOutputDto rows; input that is empty or yields no codes gets 400.
 */
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.WorkFlow
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiVersion("1.0")]
    public class RouteItemsController : ApiController
    {

        private readonly IRouteItemsContract _routeItemsSystem;

        public RouteItemsController(IRouteItemsContract routeItemsSystem)
        {
            _routeItemsSystem = routeItemsSystem;
        }

        /// <summary>
        /// Перечень типов присоединённых объектов для этапа
        /// </summary>
        /// <param name="stageIds">
        /// Коды этапов в разделителями запятая
        /// </param>
        [HttpGet]
        [Route("get-stage-attached-object-kinds")]
        public IActionResult GetStageAttachedObjectKinds(string stageIds)
        {
            if(string.IsNullOrEmpty(stageIds))
            {
                return BadRequest();
            }
            // Blank entries are dropped and the rest trimmed, so "3, ,7" becomes [3, 7]; a
            // non-numeric entry makes int.Parse throw rather than return 400.
            var ids = stageIds.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(id => int.Parse(id.Trim())).ToArray();
            
            // Reached by input such as ",," that passes the null/empty check but leaves no codes
            // after splitting.
            if (ids.Length == 0)
            {
                return BadRequest();
            }
            
            var table = _routeItemsSystem.GetStageAttachedObjectKinds(ids);

            var res = table.ReadToEnumerable<GetStageAttachedObjectKindsOutputDto>();
            return Ok(res);
        }

    }
}
