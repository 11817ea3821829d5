/*
 * Serves every version 1 SSO endpoint unchanged for API versions 2 through 5 under the versioned
 * SSO route, adding only its own route and version attributes.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;

using Asp.Versioning;

using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.SSO;

[ApiVersion(ApiVersions.V2)]
[ApiVersion(ApiVersions.V3)]
[ApiVersion(ApiVersions.V4)]
[ApiVersion(ApiVersions.V5)]
[Route(ApiRoutes.VSSO)]
[Tags(Tags.SSO)]
public class SSOControllerV2: SSOControllerV1
{
    public SSOControllerV2(IMainSystemConnectionContract mainSystemConntection, IOrgStructureContract orgStructureSystem) :  base(mainSystemConntection, orgStructureSystem)
    {
    }
}
