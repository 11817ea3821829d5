/*
 * Serves the actions inherited from MetaDataControllerV1 under API version 2.0 on the same
 * MetaData route, adding none of its own.
 */
using Asp.Versioning;

using Welletec.Plm.AppServer.Contracts;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.MetaData
{
    [Tags("MetaData")]
    [Route("api/v{version:apiVersion}/MetaData")]
    [ApiVersion("2.0")]
    public class MetaDataControllerV2 : MetaDataControllerV1
    {
        /// <summary>
        /// Passes the contract straight to the base constructor; this class keeps no state of its
        /// own.
        /// </summary>
        public MetaDataControllerV2(IMetaDataContract metaDataSystem) : base(metaDataSystem)
        {
        }
    }
}
