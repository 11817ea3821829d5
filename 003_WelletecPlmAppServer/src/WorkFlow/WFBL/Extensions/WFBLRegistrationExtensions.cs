/*
 * Registers the workflow business logic in the dependency injection container. Repositories and
 * most services get a scoped lifetime, two services are singletons, and each async command handler
 * is registered under its handler interface. WorkflowMediator looks handlers up by that interface
 * at runtime through GetRequiredService, so a command type with no entry here throws when it is
 * sent.
 */
using Welletec.Plm.AppServer.AutoOrganization.WFBL;
using Welletec.Plm.AppServer.WebApi.Controllers.AutoOperations;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Services;
using AppServer.Contracts.WorkFlow.WFBL;
using Microsoft.Extensions.DependencyInjection;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Extensions
{
	public static class WFBLRegistrationExtensions
	{
		public static IServiceCollection AddWorkFlowBusinessLogic(this IServiceCollection services)
		{
			// Repositories
			services.AddScoped<RouteItemUsersRepository>();
			services.AddScoped<WorkflowUsersRepository>();
			services.AddScoped<AutoOperationRepository>();
			services.AddScoped<WorkflowCalendarRepository>();
			services.AddScoped<AutoOperationDescriptionsRepository>();

			// Services
			services.AddSingleton<GetEventCodeService>();
			// These two services live for the whole application, so they must not take scoped
			// dependencies such as the repositories above.
			services.AddSingleton<AutoOperationResultExtractService>();
			services.AddScoped<WorkflowAutoOperationContextService>();
			services.AddScoped<AutoOperationExecutorService>();
			services.AddScoped<AddOwnerAsExecutorService>();
			services.AddScoped<WorkflowNotificationService>();
			services.AddScoped<CheckMultiTaskService>();
			services.AddScoped<CreateOrDeleteRoutesService>();
			services.AddScoped<UpdateMultiTaskWorkersService>();
			services.AddScoped<WorkflowAttachObjectsService>();
			services.AddScoped<UpdateRouteStagesService>();
			services.AddScoped<MonitoringTaskWaitService>();
			services.AddScoped<WorkflowAuditingTaskService>();

			// One handler class can serve several commands. Each interface registration gets its
			// own instance per scope.
			services.AddScoped<IWorkflowAsyncHandler<DoStartStageCommand>, DoStartStageHandler>();
			services.AddScoped<IWorkflowAsyncHandler<DoStartStageShortCommand>, DoStartStageHandler>();
			services.AddScoped<IWorkflowAsyncHandler<RollBackStagesCommand>, RollBackStagesHandler>();
			services.AddScoped<IWorkflowAsyncHandler<StartNextStageInternalCommand>, StartNextStageInternalHandler>();
			// StartThisStagesCommand skips the lookup of next items and goes straight to starting
			// a given list of stages.
			services.AddScoped<IWorkflowAsyncHandler<StartThisStagesCommand>, StartNextStageInternalHandler>();
			services.AddScoped<IWorkflowAsyncHandler<SetTaskStateInternalCommand>, SetTaskStateInternalHandler>();
			services.AddScoped<IWorkflowAsyncHandler<SetStateOfProcessCommand>, SetStateOfProcessHandler>();
			// This handler returns an int, so it is registered under the two-parameter interface
			// that the generic SendAsync resolves.
			services.AddScoped<IWorkflowAsyncHandler<SetItemStateInternalExCommand, int>, SetItemStateInternalExHandler>();

			// The mediator is scoped, so the IServiceProvider it receives is the scope's provider,
			// and the handlers it resolves share the scope's repositories and services.
			services.AddScoped<WorkflowMediator>();
			services.AddScoped<IWorkflowBusinessLogic, WorkflowService>();

			return services;
		}
	}
}
