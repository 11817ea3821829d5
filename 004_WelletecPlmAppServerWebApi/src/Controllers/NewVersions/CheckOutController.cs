/*
 * Publishes the base checkout controller at api/v2.0/CheckOut; the constructor passes the
 * checkout, object-info and connection services, in that order, to the base class.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("2.0")]
    public sealed class CheckOutController : ServiceContracts.CheckOutController
    {
        public CheckOutController(ICheckOutContract checkOutSystem, IObjectInfoContract objectInfoSystem,
            IMainSystemConnectionContract connectionContract) : base(checkOutSystem,objectInfoSystem,connectionContract)
        {
        }
    }
}
