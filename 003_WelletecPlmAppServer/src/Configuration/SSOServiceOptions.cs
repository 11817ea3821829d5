namespace Welletec.Plm.AppServer.Configuration;

/// <summary>
/// Адрес сервиса единого входа (секция <c>SSOServiceOptions</c>).
/// </summary>
public sealed class SSOServiceOptions
{
    /// <summary>
    /// Имя секции в конфигурации приложения.
    /// </summary>
    public const string SECTION_NAME = "SSOServiceOptions";

    /// <summary>
    /// Адрес сервиса единого входа.
    /// </summary>
    public string SSO_SERVICE_URL { get; set; }
}
