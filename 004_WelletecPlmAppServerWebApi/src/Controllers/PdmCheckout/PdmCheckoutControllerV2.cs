/*
 * Inherits every PdmCheckoutControllerV1 action under api/v{version:apiVersion}/PdmCheckout for
 * API versions 2.0 to 5.0, hidden from API explorer like its base. It adds no actions and passes
 * its four services straight to the base constructor.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Controllers.PdmCheckout.Dto;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.PdmCheckout
{
    [Route("api/v{version:apiVersion}/PdmCheckout")]
    [ApiExplorerSettings(IgnoreApi = true)]
    [ApiVersion("2.0")]
    [ApiVersion("3.0")]
    [ApiVersion("4.0")]
    [ApiVersion("5.0")]
    [Tags("PdmCheckout")]
    public class PdmCheckoutControllerV2 : PdmCheckoutControllerV1
    {
        public PdmCheckoutControllerV2(ICheckOutContract checkOutContract, IMetaDataContract metaDataSystem, IMainSystemConnectionContract connection, IMetaDataContract metaDataContract) : base(checkOutContract, metaDataSystem, connection, metaDataContract)
        {
        }
    }
}
