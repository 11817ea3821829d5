namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Действия при создании копии.
/// </summary>
public enum TypesLinkActionsOnCreateCopy
{
    /// <summary>
    /// Не создавать связь.
    /// </summary>
    DoNotCreateLink,

    /// <summary>
    /// Подключить к существующему объекту.
    /// </summary>
    LinkToExistingObject,

    /// <summary>
    /// Подключить к копии объекта.
    /// </summary>
    LinkToCopyOfObject
}
