namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    /// <summary>
    /// Текущий пользователь сессии: строка GetUserInfo, та же, что UserDto.
    /// </summary>
    public class AuthUserDto : UserDto
    {
    }
}
