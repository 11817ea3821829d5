/*
 * Exposes the inherited object-search controller as API version 2.0 under
 * api/v{version}/ObjectSearch, adding only a route and a constructor.
 */
using Welletec.Plm.AppServer.Contracts;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion("2.0")]
public sealed class ObjectSearchController : Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ObjectSearchController
{
    public ObjectSearchController(IObjectSearchContract objectSearchSystem) : base(objectSearchSystem) { }
}
