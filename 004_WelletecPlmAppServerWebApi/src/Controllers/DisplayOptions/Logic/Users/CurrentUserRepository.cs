/*
 * Builds the session's CurrentUser from two sources: the profile id comes from the first row of
 * the metadata user info table, and the admin flag comes from the main system connection.
 */
using System.Data;
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Users;

/// <summary>
/// Текущий пользователь: профиль из сведений о пользователе, признак администратора из соединения
/// </summary>
public sealed class CurrentUserRepository
{
    private readonly IMetaDataContract _metaDataSystem;
    private readonly IMainSystemConnectionContract _mainSystemConnection;

    public CurrentUserRepository(IMetaDataContract metaDataSystem, IMainSystemConnectionContract mainSystemConnection)
    {
        _metaDataSystem = metaDataSystem;
        _mainSystemConnection = mainSystemConnection;
    }

    public CurrentUser Get()
    {
        DataTable userInfo = _metaDataSystem.GetUserInfo();
        if (userInfo.Rows.Count == 0)
            throw new InvalidOperationException("Сведения о текущем пользователе не получены");

        int profileId = Convert.ToInt32(userInfo.Rows[0]["_ID_PROFILE"]);
        // Only a value that converts to exactly 1 counts as admin; a true bool converts to 1.
        return new CurrentUser(profileId, Convert.ToInt32(_mainSystemConnection.IsAdmin) == 1);
    }
}
