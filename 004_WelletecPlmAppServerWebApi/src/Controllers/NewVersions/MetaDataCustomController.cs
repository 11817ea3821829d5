/*
 * Exposes the inherited custom metadata endpoints on the version 2.0 route. It forwards both the
 * metadata contract and the config-server metadata contract to the base controller in that order.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Controllers.MetaDataCustom;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("2.0")]
    public sealed class MetaDataCustomController : Controllers.MetaDataCustom.MetaDataCustomController
    {
        public MetaDataCustomController(IMetaDataContract metaDataSystem, IConfMetaDataContract configServer) : base(metaDataSystem, configServer)
        { }
    }
}
