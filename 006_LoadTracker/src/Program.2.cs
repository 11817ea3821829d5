/*
 * Hosts the tracker as a Windows-service web app that reports host and application-server load
 * over HTTP. Logs go to a folder chosen by OS, with one folder per version and per start day.
 * MonitoringOptions and ServerOptions are fetched from the COD service client the first time each
 * is resolved, so that service must answer before the monitoring service can be built. After
 * Build, the background poll loop starts and the app then listens on MonitorPort.
 */
using Welletec.Plm.Common;

using LoadTracker;
using LoadTracker.DTO;
using LoadTracker.HttpClients;
using LoadTracker.Options;
using LoadTracker.Services;
using Microsoft.AspNetCore.Http;

using Serilog;

using System.Diagnostics;
using System.Text;

// Makes code-page encodings available, which .NET Core does not provide by default.
Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
// Anchors relative paths to the executable's folder instead of the directory the service was
// started in, such as LoadTracker.json and the folder name used for the log source.
Directory.SetCurrentDirectory(AppContext.BaseDirectory);

#region  Builder
var builder = WebApplication.CreateBuilder(args);
builder.Host.UseWindowsService();
// The file is optional and is reloaded when it changes.
builder.Configuration.AddJsonFile("LoadTracker.json", true, true);
builder.Host.ConfigureLogging((hostContext, logging) =>
{
    // Computed once at startup, so a long-running process keeps logging into its start day's
    // folder.
    var executionDateTime = DateTime.Now.ToString("yyyy-MM-dd");

    using var currentProcess = Process.GetCurrentProcess();
    var processName = currentProcess.ProcessName;
    var parentName = new DirectoryInfo(Directory.GetCurrentDirectory()).Name;
    // Dots become dashes, e.g. folder "My.App" with process "LoadTracker" gives
    // "My-App-LoadTracker".
    var logSourceName = $"{parentName}-{processName}".Replace(".", "-");

    var version = typeof(Program).Assembly.GetName().Version!;
    var dir = OperatingSystem.IsWindows()
        ? $"{Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)}/WELLETEC/LOODSMAN/Logs/LoadTracker/LoadTracker {version.Major}.{version.Minor}.{version.Build}/{executionDateTime}_{logSourceName}" // %ProgramData%\WELLETEC\LOODSMAN\Logs\LoadTracker\
        : $"/var/log/welletec/loodsman/load-tracker/load-tracker-{version.Major}.{version.Minor}.{version.Build}/{executionDateTime}_{logSourceName}";

    var filePath = Path.Combine(dir, "LoadTracker.log");

    // Sets minimum level Information, per-category overrides from Logging:LogLevel and plain text
    // output. The size limit is 100 MiB and 7 files are retained unless the Serilog settings
    // override them.
    logging.AddFile(filePath,
        LogLevel.Information,
        hostContext.Configuration.GetSection("Logging:LogLevel").Get<Dictionary<string, LogLevel>>(), 
        false,
        hostContext.Configuration.GetValue("Serilog:FileSizeLimitBytes", 104_857_600/*100 Мб*/),
        hostContext.Configuration.GetValue("Serilog:RetainedFileCountLimit", 7),
        "{Timestamp:HH:mm:ss:ms}\t[{Level:u4}] {SourceContext:l}:{NewLine}\t{Message}{NewLine}{Exception}");
});

#region  ApiServices
builder.Services.AddEndpointsApiExplorer();
builder.Services.AddCors();
#endregion

builder.Services.AddHttpClient<ICodServiceHttpClient, CodServiceHttpClient>();
builder.Services.AddHttpClient<IAppServerHttpClient, AppServerHttpClient>();

builder.Services.AddSingleton<IMonitoringService, MonitoringService>();
builder.Services.AddSingleton<ISystemInfoService, SystemInfoService>();

var environmentVariablesOptions = builder.Configuration.Get<EnvironmentVariablesOptions>()!;
builder.Services.AddSingleton(environmentVariablesOptions);

// Blocks on the HTTP call when first resolved; a failed call makes that resolution throw.
builder.Services.AddSingleton<MonitoringOptions>(sp => sp.GetRequiredService<ICodServiceHttpClient>().GetMonitoringOptionsAsync().Result);
builder.Services.AddSingleton<ServerOptions>(sp => sp.GetRequiredService<ICodServiceHttpClient>().GetServerOptionsAsync().Result);
#endregion

var app = builder.Build();

app.UseCors(x => x.AllowAnyHeader().AllowAnyMethod().AllowAnyOrigin());

app.UseStatusCodePages();

// IsHealth is always true; failures show only through IsAnswer and ErrorMessage.
app.MapGet("healthcheck", (IMonitoringService monitoringService) =>
{
    var data = monitoringService.GetMonitoringData();
    var dto = new HealthCheckDto()
    {
        IsHealth = true,
        OSPlatformName = OSPlatformExtensions.GetOSPlatformName(),
        CPUUsedPercent = data.CPUUsedPercent,
        TotalMemory = data.TotalMemory,
        AvailableMemory = data.AvailableMemory,
        ReferenceCount = data.ReferenceCount,
        ResponseTime = data.ResponseTime,
        WelletecAppMemorySize = data.WelletecAppMemorySize,
        ErrorMessage = data.ErrorMessage,
        IsAnswer = data.IsAnswer
    };
    return Results.Ok(dto);
});

app.MapGet("get-monitoring-data", (IMonitoringService monitoringService) => monitoringService.GetMonitoringData());

// Returns once the loop reaches its first await; resolving the service also fetches
// MonitoringOptions.
app.Services.GetRequiredService<IMonitoringService>()
    .StartMonitoring();

var monitoringOptions = app.Services.GetRequiredService<MonitoringOptions>();
app.Run($"http://*:{monitoringOptions.MonitorPort}");
