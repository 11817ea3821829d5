/*
 * Exposes the inherited user-property set, get and delete actions under a versioned route for API
 * versions 2.0 to 5.0, adding no behaviour of its own.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.UserProperty;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.UserProperty;

/// <summary>
/// Контроллер для работы с настройками пользователя v.2.0
/// </summary>
[Tags("UserProperty")]
[Route("api/v{version:apiVersion}/UserProperty")]
[ApiVersion("2.0")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
public class UserPropertyControllerV2 : UserPropertyControllerV1
{
    /// <summary>
    /// Hands the contract to the base class, which stores it and uses it for every inherited
    /// action.
    /// </summary>
    public UserPropertyControllerV2(IUserPropertyContract userPropertySystem) : base(userPropertySystem)
    {
    }
}
