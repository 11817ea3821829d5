/*
 * Publishes the inherited metadata endpoints on the version 2.0 route. The injected metadata
 * contract is forwarded unchanged to the base controller.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("2.0")]
    public sealed class MetaDataController : Controllers.ServiceContracts.MetaDataController
    {
        public MetaDataController(IMetaDataContract metaDataSystem) : base(metaDataSystem)
        { }
    }
}
