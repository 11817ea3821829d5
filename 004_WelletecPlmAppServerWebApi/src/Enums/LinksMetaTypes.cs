namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Типы связей.
/// </summary>
public enum LinksMetaTypes
{
    /// <summary>
    /// Связи между объектами.
    /// </summary>
    BetweenObjectTypes,

    /// <summary>
    /// Связи между документами.
    /// </summary>
    BetweenDocumentTypes,

    /// <summary>
    /// Связи между объектом и документом.
    /// </summary>
    BetweenObjectTypeAndDocumentType
};
