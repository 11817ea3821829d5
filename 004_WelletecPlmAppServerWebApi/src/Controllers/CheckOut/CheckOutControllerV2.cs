using Welletec.Plm.AppServer.Contracts;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.CheckOut
{
    /// <summary>
    /// Класс предоставляет API для работы с методами <see cref="ICheckOutContract"/>.
    /// </summary>
    [ApiVersion("2.0")]
    [Route("api/v{version:apiVersion}/CheckOut")]
    [Tags("CheckOut")]
    public class CheckOutControllerV2 : CheckOutControllerV1
    {
        /// <summary>
        /// .ctor
        /// </summary>
        public CheckOutControllerV2(ICheckOutContract checkOutSystem, IObjectInfoContract objectInfoSystem, IMainSystemConnectionContract connectionContract) : base(checkOutSystem, objectInfoSystem, connectionContract)
        {
        }
    }
}
