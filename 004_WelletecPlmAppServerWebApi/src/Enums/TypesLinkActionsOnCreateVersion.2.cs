namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Действия при создании новой версии объекта.
/// </summary>
public enum TypesLinkActionsOnCreateVersion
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
    LinkToCopyOfObject,

    /// <summary>
    /// Подключить к новой версии объекта.
    /// </summary>
    LinkToNewVersionOfObject
}
