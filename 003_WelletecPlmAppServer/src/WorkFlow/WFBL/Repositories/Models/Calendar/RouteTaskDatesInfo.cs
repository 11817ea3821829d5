using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using System;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models.Calendar;

/// <summary>
/// Описывает информацию о временных промежутках этапа.
/// </summary>
public class RouteTaskDatesInfo
{
	/// <summary>
	/// Идентификатор пользователя.
	/// </summary>
	public int? UserId { get; set; }
	/// <summary>
	/// Дата отправки задания на исполнение.
	/// </summary>
	public DateTime? DateSend { get; set; }
	/// <summary>
	/// Дата принятия задания к исполнению.
	/// </summary>
	public DateTime? DateStart { get; set; }
	/// <summary>
	/// Дата выполнения задания.
	/// </summary>
	public DateTime? DateStop { get; set; }
	/// <summary>
	/// Состояние задания.
	/// </summary>
	public RouteItemStates State { get; set; }
	/// <summary>
	/// Дата старта БП.
	/// </summary>
	public DateTime DateBPStart { get; set; }
}
