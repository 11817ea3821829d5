namespace Welletec.Plm.AppServer.Configuration;

/// <summary>
/// Описание сервера (секция <c>ServerDescriptionOptions</c>).
/// </summary>
public sealed class ServerDescriptionOptions
{
    /// <summary>
    /// Имя секции в конфигурации приложения.
    /// </summary>
    public const string SECTION_NAME = "ServerDescriptionOptions";

    /// <summary>
    /// Идентификатор сервера.
    /// </summary>
    public Guid Identifier { get; set; }
}
