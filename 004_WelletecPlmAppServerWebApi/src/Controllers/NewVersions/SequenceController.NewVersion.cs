/*
 * Makes the base sequence controller available under the version 2 route and adds no actions; the
 * constructor just forwards the sequence contract to the base.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ConfigServer;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion(Constants.VersionV2)]
public sealed class SequenceController : ServiceContracts.ConfigServer.SequenceController
{
    public SequenceController(ISequenceContract sequenceSystem) : base(sequenceSystem)
    {
    }
}
