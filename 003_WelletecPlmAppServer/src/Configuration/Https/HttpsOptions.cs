namespace Welletec.Plm.AppServer.Configuration.Https;

/// <summary>
/// Настройки HTTPS (секция <c>HttpsOptions</c>): сертификаты берутся из папки.
/// </summary>
public sealed class HttpsOptions
{
    /// <summary>
    /// Имя секции в конфигурации приложения.
    /// </summary>
    public const string SECTION_NAME = "HttpsOptions";

    /// <summary>
    /// Включить HTTPS.
    /// </summary>
    public bool TlsEnabled { get; set; }

    /// <summary>
    /// Папка с сертификатами сервера.
    /// </summary>
    public string TlsCertsPath { get; set; }

    /// <summary>
    /// Пароль сертификатов.
    /// </summary>
    public string Password { get; set; }
}
