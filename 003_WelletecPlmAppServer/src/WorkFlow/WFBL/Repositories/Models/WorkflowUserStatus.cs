using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;

/// <summary>
/// Описывает модель статуса пользователя.
/// </summary>
public class WorkflowUserStatus
{
	/// <summary>
	/// Статус пользователя.
	/// </summary>
	[Column("_STATUS")]
	public WorkflowUserStatuses Status { get; set; }
}
