using System.Text;
using Asp.Versioning;
using AppServer.Configuration;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Controllers.HealthCheck.Service;
using Welletec.Plm.AppServer.HttpClients.CodServer;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.Service.SOAP;
using Welletec.Plm.AppServer.Common.Metrics;
using Welletec.Plm.AppServer.Metrics;
using Welletec.Plm.AppServer.Service.Backup;
using Welletec.Plm.AppServer.Service.Events;
using Welletec.Plm.AppServer.Configuration;
using Welletec.Plm.AppServer.Swagger.DocumentFilters;
using Welletec.Plm.AppServer.Swagger.OperationFilters;
using Welletec.Plm.AppServer.Swagger.SchemaFilters;
using Welletec.Plm.AppServer.WebApi.PluginCore;
using Welletec.Plm.AppServer.Contracts.ServerAutomation;
using Welletec.Plm.AppServer.GlobalReportService;
using Welletec.Plm.AppServer.WebReports.Extensions;
using Welletec.Plm.AppServer.WebReports.Services;
using Microsoft.Extensions.Caching.Memory;
using Welletec.Plm.AppServer.VisualEditor.Extensions;
using Welletec.Plm.AppServer.VisualEditor.Services;
using Welletec.Plm.AppServer.Service.Authentication;
using Welletec.Plm.AppServer.Service.ProductKits;
using Welletec.Plm.AppServer.Configuration;
using Welletec.Plm.AppServer.Utils;
using Welletec.Plm.AppServer.WebApi.BackgroundServices;
using Welletec.Plm.AppServer.WebApi.BackgroundServices.AsyncTaskTracking;
using Welletec.Plm.AppServer.WebApi.Controllers.GlobalScriptService;
using Welletec.Plm.AppServer.WebApi;
using Welletec.Plm.AppServer.WebApi.C3d.Config;
using Welletec.Plm.AppServer.WebApi.Configuration.ApplicationInfo;
using Welletec.Plm.AppServer.WebApi.Controllers.C3DService;
using Welletec.Plm.AppServer.WebApi.Controllers.Wrpc;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Extensions;
using Welletec.Plm.AppServer.WebApi.Utilities;
using Microsoft.AspNetCore.Authentication.Negotiate;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.IdentityModel.JsonWebTokens;
using System.Security.Claims;
using Microsoft.OpenApi.Models;

// LoodsmanCommon.ini and passwd.ini come from the COD service in Windows-1251.
Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

var builder = WebApplication.CreateBuilder(args);
var services = builder.Services;

// Options read from the root of the configuration (appsettings.json, environment).
services.AddSingleton(sp => sp.GetRequiredService<IConfiguration>().Get<CodServiceOptions>() ?? new CodServiceOptions());
services.AddSingleton(sp => sp.GetRequiredService<IConfiguration>().Get<ServerEnvironmentOptions>() ?? new ServerEnvironmentOptions());

// The COD service and the ini files kept in it.
services.AddHttpClient<ICodFileManager, CodFileManager>();
services.AddSingleton<LoodsmanCommonConfiguration>();
services.AddSingleton<PasswdIniConfiguration>();
services.AddScoped<IHealthCheckService, HealthCheckService>();

// The client sessions; each request is served in one (ServiceOperationContext).
services.AddSingleton<SessionManager>();
// The database session of each client session: the database it is connected to, its login from passwd.ini.
services.AddSingleton<DbSessionProvider>();
// The client's connection: the login into a database of LoodsmanCommon.ini, the session's settings, the server's status.
services.AddScoped<Welletec.Plm.AppServer.MainSystem.ConnectionSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.IMainSystemConnectionContract>(sp => sp.GetRequiredService<Welletec.Plm.AppServer.MainSystem.ConnectionSystem>());
// The metadata the client reads (the logged-in user, the users); the event handlers of processes and stages.
services.AddScoped<Welletec.Plm.AppServer.Contracts.IMetaDataContract, Welletec.Plm.AppServer.MainSystem.MetaDataSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.WorkFlow.IEventHandlerContract, Welletec.Plm.AppServer.WorkFlow.EventHandlerSystem>();
// Uploads: a client announces a file (api/uploads) and then sends its content.
services.AddSingleton<Welletec.Plm.AppServer.Service.Files.UploadsService>();

// The metadata cache (one per database) and the configuration systems, each under its contracts.
services.AddHttpContextAccessor();
services.AddSingleton<Welletec.Plm.AppServer.Metadata.Cache.MetadataCacheService>();
services.AddSingleton<Welletec.Plm.AppServer.Metadata.Cache.IMetadataCacheFactory>(sp => sp.GetRequiredService<Welletec.Plm.AppServer.Metadata.Cache.MetadataCacheService>());
services.AddScoped<Welletec.Plm.AppServer.MainSystem.MetaCacheSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ConfigServer.IConfigNotifySystemContract, Welletec.Plm.AppServer.ConfigServer.ConfigNotifySystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ConfigServer.INotSupportedContract, Welletec.Plm.AppServer.ConfigServer.NotSupported>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ConfigServer.ITaskAttributeMetaDataContract, Welletec.Plm.AppServer.ConfigServer.TaskAttributeMetaDataSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ConfigServer.IViewParamsContract, Welletec.Plm.AppServer.ConfigServer.ViewParamsSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ConfigServer.IEventHandlerContract, Welletec.Plm.AppServer.ConfigServer.EventHandlerSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ConfigServer.IClientEventsContract, Welletec.Plm.AppServer.ConfigServer.ClientEventsSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ConfigServer.ICardContract, Welletec.Plm.AppServer.ConfigServer.CardSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ConfigServer.IInputTemplatesContract, Welletec.Plm.AppServer.ConfigServer.InputTemplateSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ConfigServer.IDisplayOptionsContract, Welletec.Plm.AppServer.ConfigServer.DisplayOptionSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ConfigServer.IIntegrationContract, Welletec.Plm.AppServer.ConfigServer.IntegrationSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ConfigServer.IConnectionContract, Welletec.Plm.AppServer.ConfigServer.ConnectionSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ConfigServer.IExternalObjectsContract, Welletec.Plm.AppServer.ConfigServer.ExternalObjectSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ConfigServer.IConfMetaDataContract, Welletec.Plm.AppServer.ConfigServer.ConfMetaDataSystem>();
services.AddSingleton<IFileTransferService, Welletec.Plm.AppServer.WebApi.Controllers.FilesTransfer.FileTransferService>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.IDistributedContract, Welletec.Plm.AppServer.MainSystem.DistributedSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ConfigServer.IConfigEffectivityContract, Welletec.Plm.AppServer.ConfigServer.ConfigEffectivitySystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.IUserPropertyContract, Welletec.Plm.AppServer.MainSystem.UserPropertySystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ISystemSettingsContract, Welletec.Plm.AppServer.MainSystem.SystemSettingsSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.INumeratorContract, Welletec.Plm.AppServer.MainSystem.NumeratorSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ConfigServer.ISequenceContract, Welletec.Plm.AppServer.ConfigServer.SequenceSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ConfigServer.ICalendarContract, Welletec.Plm.AppServer.ConfigServer.CalendarSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.WorkFlow.ICalendarContract, Welletec.Plm.AppServer.ConfigServer.CalendarSystem>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.SystemSettings.Logic.ISystemSettingsGateway, Welletec.Plm.AppServer.WebApi.Controllers.SystemSettings.Logic.ContractSystemSettingsGateway>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.SystemSettings.Logic.SystemSettingRepository>();
// The MDM sessions (one per server and login) and the MDM server of each database.
services.Configure<Welletec.Plm.AppServer.Configuration.CustomPolynomServerOptions>(builder.Configuration.GetSection(Welletec.Plm.AppServer.Configuration.CustomPolynomServerOptions.SECTION_NAME));
services.AddSingleton<Welletec.Plm.AppServer.Polynom.PolynomSessionFactory>();
services.AddSingleton<Welletec.Plm.AppServer.Polynom.PolynomInfo>();
services.AddSingleton<Welletec.Plm.AppServer.Measurements.MeasurementService>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ConfigServer.IMeasuresContract, Welletec.Plm.AppServer.ConfigServer.MeasureSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ConfigServer.IPolynomContract, Welletec.Plm.AppServer.ConfigServer.PolynomSystem>();

// Scripts, server reports and async tasks: the Global Script Service client from settings (section
// GlobalScriptService), the databases of LoodsmanCommon.ini for callbacks, the tracker of async tasks,
// and the hub that pushes interactive script requests to clients.
services.AddSingleton(sp => sp.GetRequiredService<IConfiguration>().GetSection(GlobalScriptServiceOptions.SECTION_NAME)
   .Get<GlobalScriptServiceOptions>() ?? new GlobalScriptServiceOptions());
services.AddSingleton<IGlobalScriptServiceConnectionConfiguration, GlobalScriptServiceConnectionConfiguration>();
services.AddHttpClient<GSSClient>((sp, client) =>
   {
      var gss = sp.GetRequiredService<IGlobalScriptServiceConnectionConfiguration>();
      client.BaseAddress = new Uri(gss.GetGlobalScriptServiceUrl().TrimEnd('/') + "/");
      client.Timeout = gss.GetRequestTimeout();
   });
services.AddSingleton<IDatabaseConnectionService, DatabaseConnectionService>();
services.AddSingleton<AsyncTaskTrackingManager>();
services.AddHostedService(sp => sp.GetRequiredService<AsyncTaskTrackingManager>());
services.AddSignalR();
// The query filter engine of the workflow lists (processes, typical processes, auto-operation descriptions), with
// the filter configuration of each model and of the items of its collections.
services.AddSingleton(_ =>
   {
      var store = new Welletec.Plm.AppServer.WebApi.QueryFilters.Abstractions.FilterConfigurationStore();
      store.Add(typeof(Welletec.Plm.AppServer.WebApi.Controllers.Routes.Models.FilterProcessModel),
         Welletec.Plm.AppServer.WebApi.Controllers.Routes.Helpers.ProcessesFilterConfigurationBuilder.BuildProcessesFilterConfiguration());
      store.Add(typeof(Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes.GetBProcAttrValuesOutputDto),
         Welletec.Plm.AppServer.WebApi.Controllers.Routes.Helpers.ProcessAttributeFilterConfigurationBuilder.BuildProcessesAttributeFilterConfiguration());
      store.Add(typeof(Welletec.Plm.AppServer.WebApi.Controllers.TypicalRoutes.Models.FilterTypicalRouteModel),
         Welletec.Plm.AppServer.WebApi.Controllers.TypicalRoutes.Helpers.TypicalProcessFilterConfigurationBuilder.BuildTypicalProcessFilterConfiguration());
      store.Add(typeof(Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes.GetListRightOnTypicalProcessOutputDto),
         Welletec.Plm.AppServer.WebApi.Controllers.TypicalRoutes.Helpers.TypicalProcessActorFilterConfigurationBuilder.BuildTypicalProcessActorFilterConfiguration());
      store.Add(typeof(Welletec.Plm.AppServer.WebApi.Controllers.AutoOperations.Models.AutoOperationDescriptionFilterModel),
         Welletec.Plm.AppServer.WebApi.Controllers.AutoOperations.Helpers.AutoOperationDescriptionFilterConfiguration.BuildAutoOperationDescriptionFilterConfiguration());
      store.Add(typeof(Welletec.Plm.AppServer.WebApi.DTO.AutoOperations.GetOperDescrTBPListOutputDto),
         Welletec.Plm.AppServer.WebApi.Controllers.AutoOperations.Helpers.AutOperationDescriptionTypicalProcessesFilterConfiguration.BuildAutoOperationDescriptionTypicalProcessFilterConfiguration());
      return store;
   });
services.AddSingleton<Welletec.Plm.AppServer.WebApi.QueryFilters.Helpers.TypeHelper>();
services.AddSingleton<Welletec.Plm.AppServer.WebApi.QueryFilters.Helpers.ExpressionHelper>();
services.AddSingleton<Welletec.Plm.AppServer.WebApi.QueryFilters.Helpers.PropertyFilterExpressionBuilder>();
services.AddSingleton<Welletec.Plm.AppServer.WebApi.QueryFilters.Helpers.FilterWithValueExpressionBuilder>();
services.AddSingleton<Welletec.Plm.AppServer.WebApi.QueryFilters.Abstractions.IPropertyResolver<System.Linq.Expressions.Expression>, Welletec.Plm.AppServer.WebApi.QueryFilters.Providers.PropertyResolver>();
services.AddSingleton<Welletec.Plm.AppServer.WebApi.QueryFilters.Abstractions.ITransformerAndValidatorProvider, Welletec.Plm.AppServer.WebApi.QueryFilters.Providers.TransformerAndValidatorProvider>();
services.AddSingleton<Welletec.Plm.AppServer.WebApi.QueryFilters.Abstractions.IFilterExpressionVisitor<System.Linq.Expressions.Expression, Welletec.Plm.AppServer.WebApi.QueryFilters.Contexts.BuildContext>, Welletec.Plm.AppServer.WebApi.QueryFilters.Visitors.FilterExpressionVisitor>();
services.AddSingleton<Welletec.Plm.AppServer.WebApi.QueryFilters.Abstractions.IFilterExpressionBuilder, Welletec.Plm.AppServer.WebApi.QueryFilters.Builders.FilterExpressionBuilder>();
// Workflow: the task attribute definitions (the other workflow repositories and facades wait for their contracts).
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.Tasks.TaskAttributesRepository>();

// The visual editor's static files (under /visual-editor).
services.AddSingleton<VisualEditorSpaContent>();
// The report service's event hub client; backup records; the meter of this process.
services.Configure<ReportServiceOptions>(builder.Configuration.GetSection(ReportServiceOptions.SECTION_NAME));
services.AddSingleton<EventHandlerService>();
services.AddSingleton<BackupRepository>();
services.AddSingleton<ISystemInfoProvider>(_ => OperatingSystem.IsWindows() ? new WindowsSystemInfoProvider() : new LinuxSystemInfoProvider());
services.AddSingleton<IMetricsProvider, MetricsProvider>();
services.AddSingleton<AppServerMetricsProvider>();
services.AddSingleton<AppServerMetrics>();
// Single sign-on (SSO_SERVICE_URL): its client, the MDM credentials of SSO sessions, the token and product-kit caches.
services.AddSingleton(sp => sp.GetRequiredService<IConfiguration>().GetSection(SSOServiceOptions.SECTION_NAME).Get<SSOServiceOptions>() ?? new SSOServiceOptions());
services.AddSingleton(sp => sp.GetRequiredService<IConfiguration>().GetSection(ServerDescriptionOptions.SECTION_NAME).Get<ServerDescriptionOptions>() ?? new ServerDescriptionOptions());
services.AddSingleton<SSOServiceConnectionConfiguration>();
services.AddSingleton<OsaApiClient>();
services.AddSingleton<PolynomSSOCredentialCache>();
services.AddSingleton<TokenCacheManager>();
services.AddSingleton<ProductKitCacheManager>();
// Server report templates and their processors; the systems of scripts, server reports and report templates.
services.AddServerReportProcessors();
// The report systems (the catalogue, templates and parameters of reports in the database) and, over them, the
// report gateway, repositories and the facades of scripts, report templates and server reports. The session's async
// tasks (its contract, and the gateway through which its repository starts and steers them) and their facade.
services.AddScoped<Welletec.Plm.AppServer.Contracts.IReportContract, Welletec.Plm.AppServer.MainSystem.ReportSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ConfigServer.IReportContract, Welletec.Plm.AppServer.ConfigServer.ReportSystem>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic.IReportGateway, Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic.ContractReportGateway>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic.ReportRepository>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic.ReportTemplateRepository>();
services.AddScoped<GSSFacade>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.GlobalReportService.GlobalReportServiceFacade>();
services.AddScoped<Welletec.Plm.AppServer.ServerAutomation.InternalAsyncTasksSystem>();
services.AddScoped<IInternalAsyncTasksContract>(sp => sp.GetRequiredService<Welletec.Plm.AppServer.ServerAutomation.InternalAsyncTasksSystem>());
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic.IAsyncTaskGateway>(sp => sp.GetRequiredService<Welletec.Plm.AppServer.ServerAutomation.InternalAsyncTasksSystem>());
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic.AsyncTaskRepository>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.AsyncTasksFacade>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.ServerReports.ServerReportsFacade>();
services.AddScoped<IGlobalReportServiceContract>(sp => ActivatorUtilities.CreateInstance<GlobalReportServiceSystem>(sp));
services.AddScoped<IServerReportsContract>(sp => ActivatorUtilities.CreateInstance<Welletec.Plm.AppServer.ServerReports.ServerReportsSystem>(sp));
services.AddScoped<IGlobalScriptServiceContract>(sp => ActivatorUtilities.CreateInstance<Welletec.Plm.AppServer.GlobalScriptService.GlobalScriptServiceSystem>(sp));
// The web report designer's JSON data sources (kept 30 minutes).
services.AddKeyedSingleton<IMemoryCache>(JsonDataSourceConnectionsPool.CacheServiceKey, (_, _) => new MemoryCache(new MemoryCacheOptions()));
services.AddSingleton<JsonDataSourceConnectionsPool>();
// The notification server's transport API (TRANSPORT_API_URL).
services.AddHttpClient<Welletec.Plm.AppServer.HttpClients.NotificationSystem.ITransportApiHttpClient, Welletec.Plm.AppServer.HttpClients.NotificationSystem.TransportApiHttpClient>(
   (sp, client) => client.BaseAddress = new Uri(sp.GetRequiredService<IConfiguration>()["TRANSPORT_API_URL"] ?? "http://localhost:8095/"));
// The notifications delivery through it, on its schedule (NotificationsDelivery:Period) for each database.
services.AddSingleton<Welletec.Plm.AppServer.Notification.INotificationsDeliveryService, Welletec.Plm.AppServer.Notification.NotificationsDeliveryService>();
services.AddHostedService<Welletec.Plm.AppServer.Notification.NotificationsDeliveryJob>();
// SSO synchronisation through RabbitMQ (MessageQueueSettings): the queue agents, their commands and queries.
services.AddSingleton(sp => sp.GetRequiredService<IConfiguration>().GetSection(Welletec.Plm.AppServer.SSO.Options.MessageQueueSettings.SECTION_NAME)
   .Get<Welletec.Plm.AppServer.SSO.Options.MessageQueueSettings>() ?? new Welletec.Plm.AppServer.SSO.Options.MessageQueueSettings());
services.AddScoped<Welletec.Plm.AppServer.SSO.Utils.CommandAndQueryResolver>();
services.AddScoped<Welletec.Plm.AppServer.SSO.DomainModel.AppServices.SyncVersionHandlers>();
services.AddScoped<Welletec.Plm.AppServer.SSO.DomainModel.Common.IQueryHandler<Welletec.Plm.AppServer.SSO.DomainModel.AppServices.IsSyncSSOFromDatabaseQuery, bool>>(
   sp => sp.GetRequiredService<Welletec.Plm.AppServer.SSO.DomainModel.AppServices.SyncVersionHandlers>());
services.AddScoped<Welletec.Plm.AppServer.SSO.DomainModel.Common.IQueryHandler<Welletec.Plm.AppServer.SSO.DomainModel.AppServices.GetCurrentSyncVersionQuery, DateTime?>>(
   sp => sp.GetRequiredService<Welletec.Plm.AppServer.SSO.DomainModel.AppServices.SyncVersionHandlers>());
services.AddScoped<Welletec.Plm.AppServer.SSO.DomainModel.Common.ICommandHandler<Welletec.Plm.AppServer.SSO.DomainModel.AppServices.SaveOrUpdateSyncVersionCommand>>(
   sp => sp.GetRequiredService<Welletec.Plm.AppServer.SSO.DomainModel.AppServices.SyncVersionHandlers>());
services.AddSingleton<Welletec.Plm.AppServer.SSO.Utils.RabbitMQInfrastructureService>();
// The org structure and the SSO model over it: its unit of work and user repository, the AccessSSO checks, the
// migration package.
services.AddScoped<Welletec.Plm.AppServer.ConfigServer.OrgStructureSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ConfigServer.IOrgStructureContract>(sp => sp.GetRequiredService<Welletec.Plm.AppServer.ConfigServer.OrgStructureSystem>());
services.AddScoped<Welletec.Plm.AppServer.SSO.DomainModel.Utils.UnitOfWork>();
services.AddScoped<Welletec.Plm.AppServer.SSO.DomainModel.Users.UserRepository>();
services.AddScoped<Welletec.Plm.AppServer.SSO.DomainModel.Users.UserCommandHandlers>();
foreach (var handler in typeof(Welletec.Plm.AppServer.SSO.DomainModel.Users.UserCommandHandlers).GetInterfaces())
   services.AddScoped(handler, sp => sp.GetRequiredService<Welletec.Plm.AppServer.SSO.DomainModel.Users.UserCommandHandlers>());
services.AddScoped<Welletec.Plm.AppServer.SSO.DomainModel.AppServices.OrgStructureCommandHandlers>();
foreach (var handler in typeof(Welletec.Plm.AppServer.SSO.DomainModel.AppServices.OrgStructureCommandHandlers).GetInterfaces())
   services.AddScoped(handler, sp => sp.GetRequiredService<Welletec.Plm.AppServer.SSO.DomainModel.AppServices.OrgStructureCommandHandlers>());
services.AddScoped<Welletec.Plm.AppServer.SSO.DomainModel.Common.ICommandHandler<Welletec.Plm.AppServer.SSO.DomainModel.Commands.ForcedSyncAllDataFromSSOCommand>,
   Welletec.Plm.AppServer.SSO.DomainModel.AppServices.ForcedSyncHandler>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.AccessSSO.IAccessSSOPost, Welletec.Plm.AppServer.ConfigServer.AccessSSOSystems.AccessSSOPostSystem>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.AccessSSO.IAccessSSORole, Welletec.Plm.AppServer.ConfigServer.AccessSSOSystems.AccessSSORoleSystem>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.AccessSSO.IAccessSSOUnit, Welletec.Plm.AppServer.ConfigServer.AccessSSOSystems.AccessSSOUnitSystem>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.AccessSSO.IAccessSSOUser, Welletec.Plm.AppServer.ConfigServer.AccessSSOSystems.AccessSSOUserSystem>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.AccessSSO.IMainAccessSSO, Welletec.Plm.AppServer.ConfigServer.AccessSSOSystems.MainAccessSSOSystem>();
services.AddScoped<Welletec.Plm.AppServer.SSO.Migration.ISSOMigrationDataProvider, Welletec.Plm.AppServer.SSO.Migration.SSOMigrationDataProvider>();
services.AddScoped<Welletec.Plm.AppServer.SSO.Migration.ISSOMigrationService, Welletec.Plm.AppServer.SSO.Migration.SSOMigrationService>();
// The import of packages (api/DataImport): each import runs in the background in its own database session and transaction.
services.AddSingleton<AppServer.Import.ImportService>();
services.AddSingleton<AppServer.Import.IImportService>(sp => sp.GetRequiredService<AppServer.Import.ImportService>());
services.AddScoped<Welletec.Plm.AppServer.Contracts.IDataImportContract, Welletec.Plm.AppServer.Import.DataImportSystem>();
// The legacy workflow methods (each answers "not supported").
services.AddScoped<Welletec.Plm.AppServer.Contracts.WorkFlow.INotSupportedContract, Welletec.Plm.AppServer.WorkFlow.NotSupported>();
// The workflow systems: auto-operations (the script service's facade, which checks a handler, once it is registered)
// and the repository of their descriptions.
services.AddScoped<Welletec.Plm.AppServer.Contracts.WorkFlow.IAutoOperationContract>(sp => new Welletec.Plm.AppServer.WorkFlow.AutoOperationSystem(
   sp.GetRequiredService<DbSessionProvider>(), sp.GetService<GSSFacade>(), sp.GetService<Microsoft.AspNetCore.Http.IHttpContextAccessor>()));
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.AutoOperations.AutoOperationDescriptionsRepository>();
// The org structure: the supervision's id list, and the workflow's built on them and on the configuration's (above).
services.AddScoped<Welletec.Plm.AppServer.WorkFlow.SuprSystem>();
// The supervision's tasks (supr): tasks, their workers, states, lists, projects, attachments and history.
services.AddScoped<Welletec.Plm.AppServer.Contracts.WorkFlow.ISuprContract>(sp => sp.GetRequiredService<Welletec.Plm.AppServer.WorkFlow.SuprSystem>());
services.AddScoped<Welletec.Plm.AppServer.Contracts.WorkFlow.IOrgStructureContract, Welletec.Plm.AppServer.WorkFlow.OrgStructureSystem>();
// The business processes' attributes.
services.AddScoped<Welletec.Plm.AppServer.Contracts.ConfigServer.IBProcAttributeMetaDataContract, Welletec.Plm.AppServer.ConfigServer.BProcAttributeMetaDataSystem>();
// The navigator's counters of the tasks not yet received.
services.AddScoped<Welletec.Plm.AppServer.Contracts.WorkFlow.INavigatorContract, Welletec.Plm.AppServer.WorkFlow.NavigatorSystem>();
// The business processes' letters and notifications.
services.AddScoped<Welletec.Plm.AppServer.Contracts.WorkFlow.INotificationContract, Welletec.Plm.AppServer.WorkFlow.NotificationSystem>();
// The correspondence: letters between users.
services.AddScoped<Welletec.Plm.AppServer.Contracts.WorkFlow.ICorrespondenceContract, Welletec.Plm.AppServer.WorkFlow.CorrespondenceSystem>();
// The workflow's view of the client's connection (its database and user); the HTTPS settings (section HttpsOptions), which the workflow's auto-operation executor takes.
services.AddScoped<Welletec.Plm.AppServer.Contracts.WorkFlow.IConnectionContract, Welletec.Plm.AppServer.WorkFlow.ConnectionSystem>();
services.AddSingleton(sp => sp.GetRequiredService<IConfiguration>().GetSection(Welletec.Plm.AppServer.Configuration.Https.HttpsOptions.SECTION_NAME)
   .Get<Welletec.Plm.AppServer.Configuration.Https.HttpsOptions>() ?? new Welletec.Plm.AppServer.Configuration.Https.HttpsOptions());
// The business processes (routes).
services.AddScoped<Welletec.Plm.AppServer.WorkFlow.BPSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.WorkFlow.IBPContract>(sp => sp.GetRequiredService<Welletec.Plm.AppServer.WorkFlow.BPSystem>());
// The items of the business processes: stages, sub-processes, multitasks, their executors and the arrows between them.
services.AddScoped<Welletec.Plm.AppServer.WorkFlow.RouteItemsSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.WorkFlow.IRouteItemsContract>(sp => sp.GetRequiredService<Welletec.Plm.AppServer.WorkFlow.RouteItemsSystem>());
// The workflow business logic (processes started and moved, with their handlers) and the repositories of the
// Routes and RouteItems controllers.
services.AddWorkFlowBusinessLogic();
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.Routes.Favorites.FavoritesXmlService>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.Routes.Favorites.FavoritesFacade>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.Routes.RouteRepository>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.RouteItems.RouteItemRepository>();
// The replacements of missing users.
services.AddScoped<Welletec.Plm.AppServer.Contracts.IUserReplacementContract, Welletec.Plm.AppServer.MainSystem.UserReplacementSystem>();
// The notes on objects.
services.AddScoped<Welletec.Plm.AppServer.Contracts.INoteContract, Welletec.Plm.AppServer.MainSystem.NoteSystem>();
// The effectivities of versions and links, their attribute values and the effectivity rules.
services.AddScoped<Welletec.Plm.AppServer.Contracts.IEffectivityContract, Welletec.Plm.AppServer.MainSystem.EffectivitySystem>();
// The user sets (the users' named sets of objects).
services.AddScoped<Welletec.Plm.AppServer.Contracts.IUserSetContract, Welletec.Plm.AppServer.MainSystem.UserSetSystem>();
// The subscriptions to objects' events and the user's notices.
services.AddScoped<Welletec.Plm.AppServer.Contracts.ISubscriptionContract, Welletec.Plm.AppServer.MainSystem.SubscriptionSystem>();
// The rights of users, departments and roles on versions.
services.AddScoped<Welletec.Plm.AppServer.Contracts.IObjectPrivilegesContract, Welletec.Plm.AppServer.MainSystem.ObjectPrivilegesSystem>();
// The integrators: their service's address (section IntegratorService) and the statuses of their files.
services.AddSingleton(sp => sp.GetRequiredService<IConfiguration>().GetSection(Welletec.Plm.AppServer.Configuration.IntegratorServiceOptions.SECTION_NAME)
   .Get<Welletec.Plm.AppServer.Configuration.IntegratorServiceOptions>() ?? new Welletec.Plm.AppServer.Configuration.IntegratorServiceOptions());
services.AddScoped<Welletec.Plm.AppServer.Contracts.IIntegratorContract, Welletec.Plm.AppServer.MainSystem.IntegratorSystem>();
// The internal operations of the clients (the current counter of a key attribute mask).
services.AddScoped<Welletec.Plm.AppServer.Contracts.IInternalContract, Welletec.Plm.AppServer.MainSystem.InternalSystem>();
// The references of versions to the business objects' catalogue and its units of measure.
services.AddScoped<Welletec.Plm.AppServer.Contracts.IBoReferenceContract, Welletec.Plm.AppServer.MainSystem.BoReferenceSystem>();
// The configurations of versions: change groups, their variants, the current and the stored configurations.
services.AddScoped<Welletec.Plm.AppServer.Contracts.IObjectConfigurationContract, Welletec.Plm.AppServer.MainSystem.ObjectConfigurationSystem>();
// The information about object versions, their links, attributes and files.
services.AddScoped<Welletec.Plm.AppServer.Contracts.IObjectInfoContract, Welletec.Plm.AppServer.MainSystem.ObjectInfoSystem>();
// The search of object versions (by patterns, by text, by a search scheme).
services.AddScoped<Welletec.Plm.AppServer.Contracts.IObjectSearchContract, Welletec.Plm.AppServer.MainSystem.ObjectSearchSystem>();
// The typical routes, their groups and the rights on them, and their repositories (TypicalRoutes' REST routes).
services.AddScoped<Welletec.Plm.AppServer.Contracts.WorkFlow.ITBPContract, Welletec.Plm.AppServer.WorkFlow.TBPSystem>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.TypicalRoutes.TypicalRouteRepository>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.TypicalRoutes.TypicalRoutesGroupRepository>();
// The files of object versions and the work projects (check-outs) in which they change.
services.AddScoped<Welletec.Plm.AppServer.Contracts.IFileContract, Welletec.Plm.AppServer.MainSystem.FileSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ICheckOutContract, Welletec.Plm.AppServer.MainSystem.CheckOutSystem>();
// The editing of objects: new objects, versions and copies, links, attribute values, states, deletion.
services.AddScoped<Welletec.Plm.AppServer.Contracts.IEditObjectContract, Welletec.Plm.AppServer.MainSystem.EditObjectSystem>();
// The digital signatures of versions and files, and the strong signatures the server makes with a client's certificate.
services.AddScoped<Welletec.Plm.AppServer.MainSystem.DigitalSignatureSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.IDigitalSignatureContract>(sp => sp.GetRequiredService<Welletec.Plm.AppServer.MainSystem.DigitalSignatureSystem>());
services.AddScoped<Welletec.Plm.AppServer.Contracts.ICryptoSignContract, Welletec.Plm.AppServer.MainSystem.CryptoSignSystem>();
// The secondary views of documents and their annotations, their contents; the downloads of files and views.
services.AddScoped<Welletec.Plm.AppServer.MainSystem.SecondaryViewSystem>();
services.AddScoped<Welletec.Plm.AppServer.Contracts.ISecondaryViewContract>(sp => sp.GetRequiredService<Welletec.Plm.AppServer.MainSystem.SecondaryViewSystem>());
services.AddScoped<Welletec.Plm.AppServer.MainSystem.ISecondaryViewSystem>(sp => sp.GetRequiredService<Welletec.Plm.AppServer.MainSystem.SecondaryViewSystem>());
services.AddScoped<Welletec.Plm.AppServer.Common.ISecondaryViewFileProvider, Welletec.Plm.AppServer.MainSystem.SecondaryViewFileProvider>();
services.AddScoped<Welletec.Plm.AppServer.Common.IFileManager, Welletec.Plm.AppServer.Service.Files.FileManager>();
services.AddSingleton<Welletec.Plm.AppServer.Common.IDownloadsService, Welletec.Plm.AppServer.Service.Files.DownloadsService>();
services.AddScoped<Welletec.Plm.AppServer.Common.IZipFileUploadService, Welletec.Plm.AppServer.Service.Files.ZipFileUploadService>();
// The database administrator's tools: sessions, the journal, the full backup, broken links of the file store.
services.AddScoped<Welletec.Plm.AppServer.Contracts.IDbAdministratorContract, Welletec.Plm.AppServer.MainSystem.DbAdministratorSystem>();

// 004 controllers of objects, files, metadata and configuration: what they take that is built.
services.AddSingleton<ApplicationInfoProvider>();
services.AddSingleton<UriBuilderFactory>();
services.AddHttpClient();
services.AddTransient<WrpcClient>();
services.AddSingleton<C3DServiceConfigFactory>();
services.AddSingleton<Welletec.Plm.AppServer.WebApi.C3d.C3dApi>();
services.AddSingleton<Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView.Services.C3dFileProcessingService>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles.IDisplayOptionsGateway, Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles.InternalDisplayOptionsGateway>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles.UserProfileRepository>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules.SortRuleRepository>();
services.AddScoped<Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Users.CurrentUserRepository>();
services.AddHttpClient<C3DClient>(c => c.BaseAddress = new Uri(builder.Configuration[$"{C3DServiceConfigFactory.SECTION_NAME}:Url"] ?? "http://127.0.0.1:9"));
services.AddCors(o => o.AddPolicy(Constants.C3D_CORS_POLICY_NAME, p => p
   .WithOrigins(builder.Configuration.GetSection(CorsSettings.SECTION_NAME).Get<CorsSettings>()?.AllowedOrigins ?? [])
   .AllowAnyHeader().AllowAnyMethod().AllowCredentials()));

// The controllers, with those of the backend plugins (WebLoodsmanPlugins/BackendPlugins beside the working folder).
services.AddControllersWithViews().AddWebApiControllerPlugins();
services.AddApiVersioning(o =>
      {
         o.DefaultApiVersion = new ApiVersion(1, 0);
         o.AssumeDefaultVersionWhenUnspecified = true;
      })
   .AddMvc(o => o.Conventions.Add(new ExplicitApiVersionMappingConvention()))
   .AddApiExplorer(o =>
      {
         o.GroupNameFormat = "'v'V";
         o.SubstituteApiVersionInUrl = true;
      });
services.AddSwaggerGen(o =>
   {
      for (var version = 1; version <= 5; version++)
         o.SwaggerDoc($"v{version}", new OpenApiInfo { Title = "Welletec.Plm.AppServer", Version = $"{version}.0" });
      o.DocumentFilter<Welletec.Plm.AppServer.WebApi.Attributes.IgnoreApiExceptVersionToDocumentFilter>();
      o.SchemaFilter<Welletec.Plm.AppServer.WebApi.Attributes.SwaggerFlagsSchemaFilter>();
      o.DocumentFilter<LoodsmanAuthAnonymousDocumentFilter>();
      o.OperationFilter<FileMediaTypeOperationFilter>();
      o.OperationFilter<ProcessesFilterOperationFilter>();
      o.SchemaFilter<QueryFilterSchemaFilter>();
      // The contracts' own copies of workflow enums (namespace AppServer.*) share names with 004's: their schemas get a prefix.
      var defaultSchemaId = o.SchemaGeneratorOptions.SchemaIdSelector;
      o.CustomSchemaIds(t => (t.Namespace?.StartsWith("AppServer.") == true ? "AppServer." : "") + defaultSchemaId(t));
   });
// Windows sign-in (Negotiate); a request with a bearer token signs in with the SSO service's token instead.
services.AddAuthentication(NegotiateDefaults.AuthenticationScheme)
   .AddNegotiate(o => o.ForwardDefaultSelector = context =>
      context.Request.Headers.Authorization.ToString().StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? JwtBearerDefaults.AuthenticationScheme : null)
   .AddJwtBearer();
services.AddOptions<JwtBearerOptions>(JwtBearerDefaults.AuthenticationScheme).Configure<OsaApiClient>((o, osaApiClient) =>
   {
      // Signed with the key whose public half the SSO service serves (read at the start); no issuer or audience is named.
      o.TokenValidationParameters = new() { ValidateIssuer = false, ValidateAudience = false, IssuerSigningKeyResolver = (_, _, _, _) => [osaApiClient.CreateSecurityKey()] };
      o.Events = new() { OnTokenValidated = SignInBySsoToken };
   });

var app = builder.Build();
// The SSO message model: the command creator of each event type.
Welletec.Plm.AppServer.SSO.DomainModel.Utils.CommandManager.Init();
// The audit log (LoodsmanAppServerMain.ini [Log] SecurityLog*): open while the program runs.
Welletec.Plm.AppServer.Audit.Auditor.OpenLog(new Welletec.Plm.AppServer.Audit.AuditLogFactory());
app.Lifetime.ApplicationStopped.Register(Welletec.Plm.AppServer.Audit.Auditor.CloseLog);

app.UseExceptionHandler("/error");
app.UseSwagger();
app.UseSwaggerUI(o =>
   {
      for (var version = 1; version <= 5; version++)
         o.SwaggerEndpoint($"/swagger/v{version}/swagger.json", $"v{version}");
   });
// Marks requests to endpoints that allow anonymous access ([LoodsmanAuthAnonymous]) for authentication.
app.UseMiddleware<LoodsmanAuthAnonymousDetectionMiddleware>();
app.UseCors();
// Before authentication: the SSO sign-in takes the client session the request is served in.
app.UseServiceOperationContext();
app.UseAuthentication();
app.UseAuthorization();
// SOAP 1.2: every registered [ServiceContract] at one path.
app.UseAppServerSoap(services, "/AppServer.svc");
app.UseVisualEditor(app.Environment);
app.UseWebReport(app.Environment);
var appServerMetrics = app.Services.GetRequiredService<AppServerMetrics>();
app.Use((context, next) =>
   {
      appServerMetrics.AddHttpRequest();
      return next(context);
   });
// Backup records older than a day are dropped every hour; the hub client connects in the background.
var backupCleanUp = new Timer(_ => app.Services.GetRequiredService<BackupRepository>().CleanUp(), null, TimeSpan.FromHours(1), TimeSpan.FromHours(1));
app.Lifetime.ApplicationStopping.Register(() => backupCleanUp.Dispose());
app.Lifetime.ApplicationStarted.Register(() => Task.Run(() => app.Services.GetRequiredService<EventHandlerService>()));
// The SSO service's public key first, then the token and product-kit caches start refreshing in the background.
app.Lifetime.ApplicationStarted.Register(() => Task.Run(async () =>
   {
      try
      {
         var keyResult = await app.Services.GetRequiredService<OsaApiClient>().LoadPublicKeyAsync();
         if (keyResult.IsFailure)
            app.Logger.LogWarning("SSO public key not loaded: {Error}", keyResult.Error);
      }
      catch (HttpRequestException ex)
      {
         app.Logger.LogWarning("SSO service not reached: {Error}", ex.Message);
      }
      app.Services.GetRequiredService<TokenCacheManager>();
      app.Services.GetRequiredService<ProductKitCacheManager>();
   }));
// The SSO queue agents start when MessageQueueSettings:SyncSSO:IsActive (each waits for the server licence).
app.Lifetime.ApplicationStarted.Register(() =>
   {
      try
      {
         app.Services.GetRequiredService<Welletec.Plm.AppServer.SSO.Utils.RabbitMQInfrastructureService>().Start(app.Lifetime.ApplicationStopping);
      }
      catch (RabbitMQ.Client.Exceptions.BrokerUnreachableException ex)
      {
         app.Logger.LogWarning("SSO synchronisation: RabbitMQ not reached: {Error}", ex.Message);
      }
   });
app.MapControllers();
app.MapHub<InteractiveScriptsHub>("/hubs/interactive-scripts");

app.Run();

// The SSO service's token, once its signature holds: its claims (named as JwtTokenUserClaims' properties), the kits
// up to its timestamp, the database (the kit's, else the x-loodsman-db-name header) and there the user whose sso_guid
// it names, who becomes the request's user by his login (ConnectionSystem.ConnectToDB reads it); AuthControllerV1.Login
// reads the client session's id and that login from OSA_Session and OSA_Username; the session's token refresher starts.
// A failure of the SSO checks leaves the request unauthenticated.
static async Task SignInBySsoToken(TokenValidatedContext context)
{
   var services = context.HttpContext.RequestServices;
   var principal = context.Principal!;
   var claims = new JwtTokenUserClaims
   {
      UserSSOGuid = Guid.TryParse(principal.FindFirstValue(nameof(JwtTokenUserClaims.UserSSOGuid)), out var user) ? user : Guid.Empty,
      ProductKitGuid = Guid.TryParse(principal.FindFirstValue(nameof(JwtTokenUserClaims.ProductKitGuid)), out var kit) ? kit : Guid.Empty,
      ProductKitTimestamp = principal.FindFirstValue(nameof(JwtTokenUserClaims.ProductKitTimestamp))
   };
   var productKits = services.GetRequiredService<ProductKitCacheManager>();
   ProductKitInfo productKit;
   PolynomSSOConnectionInfo polynomConnection;
   try
   {
      await productKits.ProcessProductKitDataAsync(claims.ProductKitTimestamp);
      (productKit, polynomConnection) = productKits.GetConnectionInfo(claims, ((JsonWebToken)context.SecurityToken).EncodedToken);
   }
   catch (SSOAuthenticationException ex)
   {
      context.Fail(ex);
      return;
   }
   var dbName = ProductKitCacheManager.GetDatabaseName(context.HttpContext, productKit);
   var lookup = new ClientSession("sso-sign-in")
   {
      Database = services.GetRequiredService<LoodsmanCommonConfiguration>().GetDbList()
         .FirstOrDefault(x => string.Equals(x.DatabaseName, dbName, StringComparison.OrdinalIgnoreCase))
   };
   string login;
   try
   {
      login = lookup.Database == null ? null : Welletec.Plm.AppServer.DbLoodsmanSession.MD_GetUserList(
            services.GetRequiredService<DbSessionProvider>().GetAuthDbSession(lookup), Welletec.Plm.DbAccess.Result.List)
         .FirstOrDefault(x => Guid.TryParse(x._SSO_GUID, out var ssoGuid) && ssoGuid == claims.UserSSOGuid)?._NAME;
   }
   finally
   {
      lookup.Reset();
   }
   if (login == null)
   {
      context.Fail($"В базе данных [{dbName}] нет пользователя с идентификатором ОСА [{claims.UserSSOGuid}]");
      return;
   }
   var session = context.HttpContext.Features.Get<ServiceOperationContext>()!.Session;
   context.Principal = new ClaimsPrincipal(new ClaimsIdentity(principal.Claims.Prepend(new Claim(ClaimTypes.Name, login)), context.Scheme.Name));
   context.HttpContext.Items["OSA_Session"] = session.Id;
   context.HttpContext.Items["OSA_Username"] = login;
   // The MDM connection of the kit, whose long-term token the session's refresher keeps.
   if (polynomConnection != null)
      services.GetRequiredService<PolynomSSOCredentialCache>().Set(session.Id, polynomConnection);
   services.GetRequiredService<TokenCacheManager>().GetOrAddSessionTokenRefresher(new AuthSessionCacheKey(claims.UserSSOGuid, dbName), session);
}

public partial class Program;
