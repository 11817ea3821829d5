namespace AppServer.Configuration;

/// <summary>
/// Адрес сервиса хранения общих данных (СОД); читается из корня конфигурации (переменная COD_SERVICE_URL).
/// </summary>
public sealed class CodServiceOptions
{
    /// <summary>
    /// Адрес СОД, например http://127.0.0.1:8079.
    /// </summary>
    public string COD_SERVICE_URL { get; set; }
}
