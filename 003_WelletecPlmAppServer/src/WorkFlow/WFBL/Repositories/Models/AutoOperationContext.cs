using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Models;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Models.RouteEventParameters;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Models.StageEventParameters;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;

/// <summary>
/// Описывает контекст автооперации.
/// </summary>
public sealed class AutoOperationContext
{
	/// <summary>
	/// Идентификатор маршрута для выполнения.
	/// </summary>
	public int RouteId { get; set; }
	/// <summary>
	/// Идентификатор автоопераци.
	/// </summary>
	public int? AutoOperationId { get; set; }
	/// <summary>
	/// Идентификатор этапа.
	/// </summary>
	public int? StageId { get; set; }
	/// <summary>
	/// Главный объект маршрута.
	/// </summary>
	public WorkflowRouteMainObject MainObject { get; set; }
	/// <summary>
	/// Вариант выполнения скрипта.
	/// </summary>
	public WorkflowAutoOperationUseCases ScriptUseCase { get; set; }
	/// <summary>
	/// Код события от маршрута.
	/// </summary>
	public WorkflowRouteHandlerCodes? RouteEventCode { get; set; }
	/// <summary>
	/// Код события от этапа.
	/// </summary>
	public WorkflowStageHandlerCodes? StageEventCode { get; set; }
	/// <summary>
	/// Параметры события маршрута.
	/// </summary>
	public BaseRouteEventParameter RouteEventParameter { get; set; }
	/// <summary>
	/// Параметры события этапа.
	/// </summary>
	public BaseStageEventParameter StageEventParameter { get; set; }
	/// <summary>
	/// Локальные переменные, которые будут переопределены в локальном контексте.
	/// </summary>
	public List<AutoOperationVariable> Variables { get; set; } = new List<AutoOperationVariable>();
}
