namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Режимы работы GetAdditionalInfoForObjects.
/// </summary>
/// <remarks>
/// Старое название режима - GetAdditionalInfoForObjectsModes.
/// </remarks>
public enum GetAdditionalInfoForObjectsModes
{
    /// <summary>Вернуть все комментарии, открытые и закрытые.</summary>
    ReturnOpenAndClosedComments,

    /// <summary>Вернуть все комментарии, которые открыты, и все активные блокировки, владельцами которых является подразделение, пост или пользователь, относящиеся к данному объекту.</summary>
    ReturnOnlyOpenComments
}
