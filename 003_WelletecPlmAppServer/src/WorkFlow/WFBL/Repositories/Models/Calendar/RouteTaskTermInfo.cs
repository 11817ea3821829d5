using System;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models.Calendar;
/// <summary>
/// Описывает информацию о сроке этапа.
/// </summary>
public class RouteTaskTermInfo
{
	/// <summary>
	/// Доп критерий срока исполнения (в днях).
	/// </summary>
	public int CriticalTerm { get; set; }
	/// <summary>
	/// Дата затребованного срока.
	/// </summary>
	public DateTime DateExecutedPlan { get; set; }
	/// <summary>
	/// Длительность разрешенного периода исполнения.
	/// </summary>
	public int TimeConstraint { get; set; }
	/// <summary>
	/// Исчислялся ли критический срок от даты стара бизнес-процесса.
	/// </summary>
	public bool FromBpStart { get; set; }
}
