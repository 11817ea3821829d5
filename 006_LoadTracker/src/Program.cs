using Welletec.Plm.Common;
using LoadTracker.DTO;
using LoadTracker.HttpClients;
using LoadTracker.Options;
using LoadTracker.Services;

internal class Program
{
  private static void Main(string[] args)
  {
    //Текст, который будет поддерживаться кодировкой.
    Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    // A Windows service starts in a system folder. Switching to the app folder makes
    // LoadTracker.json and the folder name used in the log path resolve against the install
    // folder.
    Directory.SetCurrentDirectory(AppContext.BaseDirectory);

    var builder = WebApplication.CreateBuilder(args);

    builder.Host.UseWindowsService();

    builder.Configuration.AddJsonFile("LoadTracker.json", optional: true, reloadOnChange: true);

    //Конфигурация логгера для работы сервиса (до вызова Build()).
    builder.Host.ConfigureLogging((hostContext, logging) =>
    {
      // The date is read once, when logging is configured. A long-running service keeps writing
      // under the start day's folder, and files rotate only by size.
      var dateString = DateTime.Now.ToString("yyyy-MM-dd");

      using var processInfo = Process.GetCurrentProcess();

      var processName = processInfo.ProcessName;
      var fullName = new DirectoryInfo(Directory.GetCurrentDirectory()).Name;
      // Dots become dashes. For example, folder "LoadTracker.1" with process "LoadTracker" gives
      // "LoadTracker-1-LoadTracker".
      var splittedName = (fullName + "-" + processName).Replace(".", "-");

      var version1 = typeof(Program).Assembly.GetName().Version!;

      var logFilePath = RuntimeInformation.IsOSPlatform(OSPlatform.Windows)
        ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
          "CONTOSO", "LOODSMAN", "Logs", "LoadTracker", $"LoadTracker {version1.Major}.{version1.Minor}.{version1.Build}", dateString + "_" + splittedName, "LoadTracker.log")

        : Path.Combine("/var/log/contoso/loodsman/load-tracker", $"load-tracker-{version1.Major}.{version1.Minor}.{version1.Build}",
          dateString + "_" + splittedName, "LoadTracker.log");

      // The default size limit 104857600 is 100 × 1024 × 1024, so 100 MB per file, and 7 files are
      // kept.
      logging.AddFile(logFilePath, LogLevel.Information, hostContext.Configuration.GetSection("Logging:LogLevel").Get<Dictionary<string, LogLevel>>(), false,
        hostContext.Configuration.GetValue<int>("Serilog:FileSizeLimitBytes", 104857600),
        hostContext.Configuration.GetValue<int>("Serilog:RetainedFileCountLimit", 7),
        "{Timestamp:HH:mm:ss:ms}\t[{Level:u4}] {SourceContext:l}:{NewLine}\t{Message}{NewLine}{Exception}");
    });

    builder.Services.AddEndpointsApiExplorer();

    builder.Services.AddCors();

    //Clients.
    builder.Services.AddHttpClient<ICodServiceHttpClient, CodServiceHttpClient>();

    builder.Services.AddHttpClient<IAppServerHttpClient, AppServerHttpClient>();

    builder.Services.AddSingleton<IMonitoringService, MonitoringService>();

    builder.Services.AddSingleton<ISystemInfoService, SystemInfoService>();

    var environmentVariablesOptions = builder.Configuration.Get<EnvironmentVariablesOptions>();
    builder.Services.AddSingleton(environmentVariablesOptions);

    // Fetched from the COD service with a blocking .Result on first resolution. MonitoringService
    // depends on it, so the fetch happens at startup, and a failure there stops the host before it
    // listens.
    builder.Services.AddSingleton(sp =>
    {
      var codServiceHttpClient = sp.GetRequiredService<ICodServiceHttpClient>();
      var result = codServiceHttpClient.GetMonitoringOptionsAsync().Result;

      return result;
    });

    // Blocks in the same way, but only when ServerOptions is first requested.
    builder.Services.AddSingleton(sp =>
    {
      var codServiceHttpClient = sp.GetRequiredService<ICodServiceHttpClient>();
      var result = codServiceHttpClient.GetServerOptionsAsync().Result;

      return result;
    });

    var app = builder.Build();

    app.UseCors(x => x.AllowAnyHeader().AllowAnyMethod().AllowAnyOrigin());

    app.UseStatusCodePages();

    // IsHealth is always true here; whether the application server answers is reported in IsAnswer
    // and ErrorMessage.
    app.MapGet("healthcheck", (IMonitoringService monitoringService) =>
    {
      var trackData = monitoringService.GetMonitoringData();
      var response = new HealthCheckDto()
      {
        IsHealth = true,
        OSPlatformName = OSPlatformExtensions.GetOSPlatformName(),
        CPUUsedPercent = trackData.CPUUsedPercent,
        TotalMemory = trackData.TotalMemory,
        AvailableMemory = trackData.AvailableMemory,
        ReferenceCount = trackData.ReferenceCount,
        ResponseTime = trackData.ResponseTime,
        WelletecAppMemorySize = trackData.WelletecAppMemorySize,
        ErrorMessage = trackData.ErrorMessage,
        IsAnswer = trackData.IsAnswer
      };

      return Results.Ok(response);
    });

    app.MapGet("get-monitoring-data", (IMonitoringService monitoringService) =>
    {
      var result = monitoringService.GetMonitoringData();

      return result;
    });

    // Resolved from the root container, so the endpoints get this same polling instance.
    var monitoringService = app.Services.GetRequiredService<IMonitoringService>();
    monitoringService.StartMonitoring();

    var monitoringOptions = app.Services.GetRequiredService<MonitoringOptions>();
    // The port comes from the fetched options, not from local config. "*" listens on every
    // interface.
    app.Run($"http://*:{monitoringOptions.MonitorPort}");
  }
}
