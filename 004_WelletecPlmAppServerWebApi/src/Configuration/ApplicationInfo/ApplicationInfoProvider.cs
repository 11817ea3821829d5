using System.Reflection;

namespace Welletec.Plm.AppServer.WebApi.Configuration.ApplicationInfo;

/// <summary>
/// Сведения о приложении: версия сборки программы
/// </summary>
public sealed class ApplicationInfoProvider
{
    public ApplicationInfoProvider()
    {
        Version? version = (Assembly.GetEntryAssembly() ?? typeof(ApplicationInfoProvider).Assembly).GetName().Version;
        Version = version == null ? string.Empty : $"v{version.ToString(3)}";
    }

    // Версия приложения, например v4.1.0
    public string Version { get; }
}
