/*
 * Chooses a BaseReportProcessor for a ServerTemplateType; the Result lets creation fail without an
 * exception.
 */
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;

namespace Welletec.Plm.AppServer.WebApi.Controllers.GlobalReportService
{
	public interface IReportProcessorFactory
	{
		Result<BaseReportProcessor> CreateProcessor(ServerTemplateType serverTemplateType);
	}
}
