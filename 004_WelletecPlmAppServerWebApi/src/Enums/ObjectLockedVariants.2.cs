namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Заблокированность объектов.
/// </summary>
public enum ObjectLockedVariants
{
    /// <summary>
    /// Объект не заблокирован.
    /// </summary>
    ObjectIsFree,

    /// <summary>
    /// Объект заблокирован текущим пользователем.
    /// </summary>
    LockedFromCurrentUser,

    /// <summary>
    /// Объект заблокирован другими пользователями.
    /// </summary>
    LockedFromOtherUser
}
