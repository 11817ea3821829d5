namespace Welletec.Plm.AppServer.Configuration;

/// <summary>
/// Альтернативные файловые сервисы (секция <c>FileServiceAddresses</c>); проверяется FileServiceOptionsValidation.
/// </summary>
public sealed class FileServiceOptions
{
    /// <summary>
    /// Имя секции в конфигурации приложения.
    /// </summary>
    public const string SECTION_NAME = "FileServiceAddresses";

    /// <summary>
    /// Файловые сервисы и их альтернативы.
    /// </summary>
    public List<FileServiceData> FileServicesConfigurationList { get; set; } = [];
}

/// <summary>
/// Файловый сервис ("host:port") и его альтернативы.
/// </summary>
public sealed class FileServiceData
{
    public string ServiceName { get; set; }

    public List<string> AltServices { get; set; } = [];
}
