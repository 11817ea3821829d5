/*
 * Serves an API version 2.0 GET endpoint that looks up view parameters by name through the
 * inherited contract and turns each row's XML body into an output object.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;
using Welletec.Plm.AppServer.WebApi.DTO.ViewParams;
using Welletec.Plm.AppServer.WebApi.Extensions;
using ControllerBase = Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ConfigServer.ViewParamsController;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion("2.0")]
public sealed class ViewParamsController : ControllerBase
{
    public ViewParamsController(IViewParamsContract viewParamsSystem)
        : base(viewParamsSystem) { }

    [HttpGet("get-view-params-2")]
    public IEnumerable<GetViewParams2OutputDto> GetViewParams2(string name)
    {
        // ToList reads every row up front, while the Select below is lazy, so each XML body is
        // deserialized only when the response is enumerated.
        var result = _viewParamsSystem
            .GetViewParams(name)
            .ReadToEnumerable<GetViewParamsOutputDto>()
            .ToList();
        return result.Select(x =>
        {
            return x.Body.DeserializeXml<GetViewParams2OutputDto>();
        });
    }
}
