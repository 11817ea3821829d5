namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Users;

/// <summary>
/// Текущий пользователь сессии
/// </summary>
public sealed class CurrentUser
{
    public CurrentUser(int profileId, bool isAdmin)
    {
        ProfileId = profileId;
        IsAdmin = isAdmin;
    }

    // Идентификатор профиля пользователя
    public int ProfileId { get; }

    // Признак администратора
    public bool IsAdmin { get; }
}
