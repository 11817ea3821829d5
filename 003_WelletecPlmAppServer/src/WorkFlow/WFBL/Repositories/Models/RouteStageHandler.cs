using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;
/// <summary>
/// Описывает обработчик для этапа.
/// </summary>
public sealed class RouteStageHandler
{
	/// <summary>
	/// Идентификатор обработчика.
	/// </summary>
	[Column("_ID_OPER")]
	public int Id { get; set; }
    /// <summary>
    /// Идентификатор в колоннке связки оперций с маршрутами.
    /// </summary>
    [Column("_ID_OPER_DESCR")]
    public int DescriptionId { get; set; }
	/// <summary>
	/// Описание обработчика.
	/// </summary>
	[Column("_NAME")]
	public string Name { get; set; }
	/// <summary>
	/// Вид обработчика события.
	/// </summary>
	[Column("_EVENT_TYPE")]
	public WorkflowHandlerTypes Type { get; set; }
	/// <summary>
	/// Событие.
	/// </summary>
	[Column("_EVENT_CODE")]
	public WorkflowStageHandlerCodes Code { get; set; }
	/// <summary>
	/// Очередь выполнения для текущего маршрута.
	/// </summary>
	[Column("_EVENT_ORDER")]
	public int OrderNumber { get; set; }
}
