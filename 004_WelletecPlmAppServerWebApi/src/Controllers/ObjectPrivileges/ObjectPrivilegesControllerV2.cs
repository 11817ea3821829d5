/*
 * Serves object-privilege requests on a route that carries the API version (2.0 to 5.0), deriving
 * from the version 1 controller and reusing its injected contract; two stage-based endpoints, one
 * deleting stage privileges and one reading version privileges by stage, are mapped only to
 * versions 4.0 and 5.0 and pass their arguments straight to that contract.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectPrivileges;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

using System.Collections.Generic;
using System.Linq;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ObjectPrivileges
{
    [Tags("ObjectPrivileges")]
    [ApiVersion("2.0")]
    [ApiVersion("3.0")]
    [ApiVersion("4.0")]
    [ApiVersion("5.0")]
    [Route("api/v{version:apiVersion}/ObjectPrivileges")]
    public class ObjectPrivilegesControllerV2 : ObjectPrivilegesControllerV1
    {
        public ObjectPrivilegesControllerV2(IObjectPrivilegesContract objectPrivilegesSystem)
            : base(objectPrivilegesSystem) { }

        /// <summary>
        /// The int route constraint means a non-numeric id matches no route instead of reaching
        /// this action.
        /// </summary>
        [HttpDelete("by-stages/{id:int}")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        public IActionResult DeletePrivilegesByStages(int id)
        {
            _objectPrivilegesSystem.DeletePrivilegesByStages(id);
            return Ok();
        }

        [HttpGet("by-stages/objects/{id:int}")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType<IEnumerable<V4_GetVersionPrivilegesByStagesOutputDto>>(200)]
        public ActionResult<IEnumerable<V4_GetVersionPrivilegesByStagesOutputDto>> GetVersionPrivilegesByStages(int id, int? userId = null)
        {
            // A missing userId is sent to the contract as 0; the returned rows are read into DTOs
            // and materialised as a list.
            return Ok(_objectPrivilegesSystem.GetVersionPrivilegesByStages(id, userId ?? 0).ReadToEnumerable<V4_GetVersionPrivilegesByStagesOutputDto>().ToList());
        }
    }
}
