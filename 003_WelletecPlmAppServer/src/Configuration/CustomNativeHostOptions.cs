namespace Welletec.Plm.AppServer.Configuration;

/// <summary>
/// Адрес сервиса NativeHost (секция <c>CustomNativeHostOptions</c>).
/// </summary>
public sealed class CustomNativeHostOptions
{
    /// <summary>
    /// Имя секции в конфигурации приложения.
    /// </summary>
    public const string SECTION_NAME = "CustomNativeHostOptions";

    /// <summary>
    /// Хост.
    /// </summary>
    public string NativeHostServiceHost { get; set; }

    /// <summary>
    /// Порт.
    /// </summary>
    public string NativeHostServicePort { get; set; }
}
