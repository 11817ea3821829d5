namespace Welletec.Plm.AppServer.Configuration;

/// <summary>
/// Настройки серверных отчётов (секция <c>ServerReports</c>).
/// </summary>
public sealed class ServerReportsOptions
{
    /// <summary>
    /// Имя секции в конфигурации приложения.
    /// </summary>
    public const string SECTION_NAME = "ServerReports";

    /// <summary>
    /// Наибольшее число отчётов, строящихся одновременно.
    /// </summary>
    public int MaxDegreeOfParallelism { get; set; } = 20;
}
