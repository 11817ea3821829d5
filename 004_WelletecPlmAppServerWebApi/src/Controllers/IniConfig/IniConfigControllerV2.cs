/*
 * Exposes the same file-name-template endpoint under a versioned route for API versions 2.0
 * through 5.0, inheriting the V1 action unchanged.
 */
using Welletec.Plm.AppServer.Common;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.IniConfig;

[Tags("IniConfig")]
[Route("api/v{version:apiVersion}/IniConfig")]
[ApiVersion("2.0")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
public class IniConfigControllerV2 : IniConfigControllerV1
{
    public IniConfigControllerV2(ICodFileManager codFileManager) : base(codFileManager)
    {
    }
}
