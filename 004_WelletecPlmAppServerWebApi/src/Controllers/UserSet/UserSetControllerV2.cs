using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.UserSet;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.UserSet;

/// <summary>
/// Наборы пользователя
/// </summary>
[Tags("UserSet")]
[Route("api/v{version:apiVersion}/UserSet")]
[ApiVersion("2.0")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
public class UserSetControllerV2 : UserSetControllerV1
{
    /// <summary>
    /// Inherits every V1 action, so each is also served under the versioned route for 2.0 through
    /// 5.0.
    /// </summary>
    public UserSetControllerV2(IUserSetContract userSetSystem) : base(userSetSystem)
    {
    }

    /// <summary>Открывает набор пользователя </summary>  
    /// <remarks>
    /// Открывает набор пользователя 
    /// <para>Метод Plm - OpenUserSet2 (PlmTablesUtilities.dll)</para> 
    /// </remarks>
    /// <param name="userSet">Он должен быть записан в глобальной таблице USERSET </param>  
    /// <param name="parameter">0 - пользователь</param>  
    /// <returns>VZVFullResult: Object_id-s, Class_LName-s, NAME-s, DESCRIPTION-s, OBOZNACH-s, MODIFYSTAMP-s, SECUR-s</returns>  
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(IEnumerable<V4_OpenUserSet2OutputDto>), StatusCodes.Status200OK)]
    [HttpGet("open-user-set-2")]
    public IEnumerable<V4_OpenUserSet2OutputDto> OpenUserSet2_V4(string userSet, int parameter)
    {
        // Same route as the inherited OpenUserSet2 but mapped only to 4.0 and 5.0, where rows are
        // read into the V4 DTO carrying extra data.
        var result = _userSetSystem.OpenUserSet2(userSet, parameter)
            .ReadToEnumerable<V4_OpenUserSet2OutputDto>();
        return result;
    }
}
