/*
 * Exposes the inherited object-privileges controller as API version 2.0 under
 * api/v{version}/ObjectPrivileges, adding only a route and a constructor.
 */
using Welletec.Plm.AppServer.Contracts;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion("2.0")]
public sealed class ObjectPrivilegesController : Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ObjectPrivilegesController
{
    public ObjectPrivilegesController(IObjectPrivilegesContract objectPrivilegesSystem) : base(objectPrivilegesSystem) { }
}
