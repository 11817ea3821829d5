using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;
/// <summary>
/// Описывает обработчик для маршрута.
/// </summary>
public sealed class WorkflowRouteHandler
{
	/// <summary>
	/// Идентификатор обработчика.
	/// </summary>
	[Column("_ID_OPER")]
	public int Id { get; set; }
	/// <summary>
	/// Описание обработчика.
	/// </summary>
	[Column("_NAME")]
	public string Name { get; set; }
    /// <summary>
    /// Идентификатор связки.
    /// </summary>
    [Column("_ID_OPER_DESCR")]
    public int DescriptionOperationId { get; set; }
    /// <summary>
    /// Вид обработчика события.
    /// </summary>
    [Column("_EVENT_TYPE")]
	public WorkflowHandlerTypes Type { get; set; }
	/// <summary>
	/// Событие.
	/// </summary>
	[Column("_EVENT_CODE")]
	public WorkflowRouteHandlerCodes Code { get; set; }
	/// <summary>
	/// Очередь выполнения для текущего маршрута.
	/// </summary>
	[Column("_EVENT_ORDER")]
	public int Order { get; set; }
}
