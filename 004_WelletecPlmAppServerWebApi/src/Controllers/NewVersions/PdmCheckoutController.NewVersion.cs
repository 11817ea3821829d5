/*
 * Re-exposes the PDM checkout controller under the version 2 route but hides it from API
 * description, so it is still routed yet left out of generated docs.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Controllers.Pdm;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions;

[ApiExplorerSettings(IgnoreApi = true)]
[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion(Constants.VersionV2)]
public sealed class PdmCheckoutController : Pdm.PdmCheckoutController
{
    public PdmCheckoutController(ICheckOutContract checkOutContract, IMetaDataContract metaDataSystem, IMainSystemConnectionContract connection, IMetaDataContract metaDataContract) : base(checkOutContract, metaDataSystem, connection, metaDataContract)
    {
    }
}
