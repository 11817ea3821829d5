namespace Welletec.Plm.AppServer.Configuration;

/// <summary>
/// Подключения к серверам Polynom по базам (секция <c>CustomPolynomServerOptions</c>).
/// </summary>
public sealed class CustomPolynomServerOptions
{
    /// <summary>
    /// Имя секции в конфигурации приложения.
    /// </summary>
    public const string SECTION_NAME = "CustomPolynomServerOptions";

    /// <summary>
    /// Подключения, по одному на базу.
    /// </summary>
    public List<PolynomConfiguration> PolynomConfigurationList { get; set; } = [];

    /// <summary>
    /// Подключение к Polynom для одной базы.
    /// </summary>
    public sealed class PolynomConfiguration
    {
        public string LoodsmanDatabaseName { get; set; }

        public string PolynomConnectionString { get; set; }

        public bool UseWindowsAuthorization { get; set; }

        public string PolynomUsername { get; set; }

        public string PolynomPassword { get; set; }
    }
}
