namespace Welletec.Plm.AppServer.Configuration;

/// <summary>
/// Опции CORS из конфигурации (секция <c>Cors:AllowedOrigins</c>).
/// </summary>
public sealed class CorsSettings
{
    /// <summary>
    /// Имя секции в конфигурации приложения.
    /// </summary>
    public const string SECTION_NAME = "Cors";

    /// <summary>
    /// Имя политики CORS сервера; совпадает с вызовом <c>AddCors</c> и <c>UseCors</c>.
    /// </summary>
    public const string CORS_POLICY_NAME = "AllowSpecificOrigins";

    /// <summary>
    /// Разрешённые полные источники, например <c>https://example.com</c>.
    /// </summary>
    public string[] AllowedOrigins { get; set; } = [];
}
