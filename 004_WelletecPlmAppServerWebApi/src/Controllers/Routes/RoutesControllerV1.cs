/*
 * Serves three GET endpoints under api/Routes for API version 1.0. Each one asks the injected
 * workflow contract for a list of routes (initial, auditing or finished), takes its Value and maps
 * it into RouteDto items with the inherited Mapper. The controller keeps no state besides that
 * contract.
 */
using Asp.Versioning;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

using System;
using System.Collections.Generic;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.AppServerDTO;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Routes
{
    [Tags("Routes")]
    [Route("api/Routes")]
    [ApiVersion("1.0")]

    public class RoutesControllerV1 : ApiController
    {
        /// <summary>
        /// Protected so that derived versioned controllers reuse the same contract.
        /// </summary>
        protected readonly IBPContract _bpSystem;

        public RoutesControllerV1(IBPContract bpSystem)
        {
            _bpSystem = bpSystem;
        }

        [HttpGet]
        [Route("initial")]
        public IEnumerable<RouteDto> GetInitialRoutes(bool showWarning = false) =>
            Mapper<RouteDto>(_bpSystem.GetInitialProcessList2(showWarning).Value);

        [HttpGet]
        [Route("auditing")]
        public IEnumerable<RouteDto> GetAuditingRoutes(bool showWarning = false) =>
            Mapper<RouteDto>(_bpSystem.GetAuditingProcessList2(showWarning).Value);

        [HttpGet]
        [Route("completed")]
        public IEnumerable<RouteDto> GetCompletedRoutes(int mode, DateTime dateFrom, DateTime dateTo) =>
            Mapper<RouteDto>(_bpSystem.GetFinishedRoutes(mode, dateFrom.ToLocalTime(), dateTo.ToLocalTime()).Value);
    }

}
