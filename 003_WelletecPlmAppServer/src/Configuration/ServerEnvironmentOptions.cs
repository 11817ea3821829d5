namespace Welletec.Plm.AppServer.Service;

/// <summary>
/// Настройки среды сервера; читаются из корня конфигурации (appsettings или переменные окружения).
/// </summary>
public sealed class ServerEnvironmentOptions
{
    /// <summary>
    /// Отдавать стек вызовов в ответе об ошибке.
    /// </summary>
    public bool ProvideDetailedErrors { get; set; }

    /// <summary>
    /// Включить страницы SourceCodeAnalyzators.
    /// </summary>
    public bool EnableSourceCodeAnalyzators { get; set; }
}
