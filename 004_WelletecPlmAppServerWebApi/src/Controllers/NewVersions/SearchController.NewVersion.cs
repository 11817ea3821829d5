/*
 * Exposes the base search controller's actions under api/v{version}/Search for API version 2 and
 * adds nothing else; the constructor passes the object-search and ISuprContract dependencies to
 * the base in order.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Controllers.Search;
using Welletec.Plm.AppServer.WebApi.DTO.Object;
using Welletec.Plm.AppServer.WebApi.DTO.Search;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using static Welletec.Plm.AppServer.WebApi.Extensions.TableResultExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion(Constants.VersionV2)]
public sealed class SearchController : Search.SearchController
{
    public SearchController(IObjectSearchContract objectSearchSystem, ISuprContract suprSystem) : base(objectSearchSystem, suprSystem)
    {
    }
}
