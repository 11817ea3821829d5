/*
 * Chooses the report processor for a template type by resolving it from the dependency-injection
 * container. FastReport, Word, Odt, Ods and Excel each map to one concrete processor, which is
 * returned as a successful Result through implicit conversion. Any other type yields a failed
 * Result whose message names the type. GetRequiredService throws if the matching processor is not
 * registered, so that case is not turned into a failed Result.
 */
using Welletec.Plm.AppServer.Report.Services;
using Welletec.Plm.AppServer.WebApi.Controllers.GlobalReportService;
using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;
using CSharpFunctionalExtensions;
using Microsoft.Extensions.DependencyInjection;

namespace Welletec.Plm.AppServer.GlobalReportService.Services;

public class ReportProcessorFactory : IReportProcessorFactory
{
    private readonly IServiceProvider _serviceProvider;

    public ReportProcessorFactory(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    /// <summary>
    /// The checks run in order and each returns at once, so at most one processor is resolved per
    /// call.
    /// </summary>
    public Result<BaseReportProcessor> CreateProcessor(ServerTemplateType serverTemplateType)
    {
        if (serverTemplateType == ServerTemplateType.FastReport)
        {
            return _serviceProvider.GetRequiredService<FrxReportProcessor>();
        }

        if (serverTemplateType == ServerTemplateType.Word)
        {
            return _serviceProvider.GetRequiredService<DocxReportProcessor>();
        }

        if (serverTemplateType == ServerTemplateType.Odt)
        {
            return _serviceProvider.GetRequiredService<OdtReportProcessor>();
        }

        if (serverTemplateType == ServerTemplateType.Ods)
        {
            return _serviceProvider.GetRequiredService<OdsReportProcessor>();
        }

        if (serverTemplateType == ServerTemplateType.Excel)
        {
            return _serviceProvider.GetRequiredService<XlsxReportProcessor>();
        }

        // The message includes serverTemplateType.Name so the caller can tell which unsupported
        // type was asked for.
        return Result.Failure<BaseReportProcessor>(
            $"Неподдерживаемый тип серверного шаблона \"{serverTemplateType.Name}\"");
    }
}
