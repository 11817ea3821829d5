/*
 * Registers the server report pipeline in the dependency container: template storage backed by the
 * COD service through CodFileManager, a shared processor factory and file helpers, and a processor
 * for each template format (.frx, .docx, .xlsx, .odt, .ods) together with the paragraph,
 * placeholder, cell, table and image processors those formats use.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.GlobalReportService.Services;
using Welletec.Plm.AppServer.HttpClients.CodServer;
using Welletec.Plm.AppServer.Report.Infrastructure;
using Welletec.Plm.AppServer.Report.Infrastucture;
using Welletec.Plm.AppServer.Report.Services;
using Welletec.Plm.AppServer.WebApi.Controllers.GlobalReportService;

namespace Welletec.Plm.AppServer.GlobalReportService;

public static class ReportProcessorsServiceCollectionExtensions
{
   /// <summary>
   /// The server report templates' storage in the COD service and the processor of each template
   /// type (.frx, .docx, .xlsx, .odt, .ods) with the parts they are built of.
   /// </summary>
   public static IServiceCollection AddServerReportProcessors(this IServiceCollection services)
   {
      // A typed client: each resolved CodFileManager gets an HttpClient from IHttpClientFactory,
      // and the container must also supply its CodServiceOptions argument.
      services.AddHttpClient<CodFileManager>();
      services.AddTransient<IServerTemplatesStorage, CodServiceServerTemplatesStorage>();
      // Singletons: the container creates one instance and shares it across all requests for the
      // application's lifetime.
      services.AddSingleton<IReportProcessorFactory, ReportProcessorFactory>();
      services.AddSingleton<JsonFileReader>();
      services.AddSingleton<FileConverter>();
      // Transient: every resolution builds a new processor, so instances are never shared between
      // reports.
      services.AddTransient<FrxReportProcessor>();
      services.AddTransient<DocxReportProcessor>();
      services.AddTransient<DocxParagraphProcessor>();
      services.AddTransient<DocxTableProcessor>();
      services.AddTransient<DocxImageProcessor>();
      services.AddTransient<XlsxReportProcessor>();
      services.AddTransient<XlsxCellProcessor>();
      services.AddTransient<XlsxTableProcessor>();
      services.AddTransient<XlsxImageProcessor>();
      services.AddTransient<OdtReportProcessor>();
      services.AddTransient<OdtPlaceholderProcessor>();
      services.AddTransient<OdtTableProcessor>();
      services.AddTransient<OdtImageProcessor>();
      services.AddTransient<OdsReportProcessor>();
      services.AddTransient<OdsPlaceholderProcessor>();
      services.AddTransient<OdsImageProcessor>();
      return services;
   }
}
