/*
 * Publishes the SSO controller from the separate SSO web API namespace under this application's
 * version 2 route; its org-structure dependency is the ConfigServer contract, not the WorkFlow one
 * used elsewhere.
 */
using Welletec.Plm.AppServer.Contracts;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using ConfigServerContracts = Welletec.Plm.AppServer.Contracts.ConfigServer;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion(Constants.VersionV2)]
public sealed class SSOController : Welletec.Plm.AppServer.SSO.WebApi.SSOController
{
    public SSOController(IMainSystemConnectionContract mainSystemConntection, ConfigServerContracts.IOrgStructureContract orgStructureSystem) : base(mainSystemConntection, orgStructureSystem)
    {
    }
}
