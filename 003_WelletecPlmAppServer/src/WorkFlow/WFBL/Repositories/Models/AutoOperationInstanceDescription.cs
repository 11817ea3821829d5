using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.Common.Mapping;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;

/// <summary>
/// Описывает модель автооперации.
/// </summary>
public sealed class AutoOperationInstanceDescription
{
	/// <summary>
	/// Идентификатор описания автооперации.
	/// </summary>
	[Column("_ID_DESCR")]
	public int Id { get; set; }
	/// <summary>
	/// Имя автооперации.
	/// </summary>
	[Column("_OP_NAME")]
	public string Name { get; set; }
	/// <summary>
	/// Текст модуля.
	/// </summary>
	[Column("_SCRIPT")]
	public string ScriptText { get; set; }
	/// <summary>
	/// Текст переменных.
	/// </summary>
	[Column("_VARIABLES")]
	public string VariablesText { get; set; }
	/// <summary>
	/// Доступен ли модуль.
	/// </summary>
	[Column("_IS_ACCESSIBLE")]
	public bool IsAccessible { get; set; }
	/// <summary>
	/// Системные ли модули.
	/// </summary>
	[Column("_IS_SYSTEM")]
	public bool IsSystem { get; set; }
	/// <summary>
	/// Является ли событие задержкой ожидания.
	/// </summary>
	[Column("_IS_FINISH")]
	public bool IsFinish { get; set; }
	/// <summary>
	/// Тип модуля.
	/// </summary>
	[Column("_OP_TYPE")]
	public AutoOperationTypes AutoOperationType { get; set; }
	/// <summary>
	/// Связанный этап, к которому привязаны назначения условия/уведомления.
	/// </summary>
	[Column("_ID_COND_OPER")]
	public int? ConditionStageId { get; set; }
	/// <summary>
	/// Очередь выполнения для текущего маршрута.
	/// </summary>
	[Column("_OPER_ORDER")]
	public int Order { get; set; }
    /// <summary>
    /// Переменные автооперации.
    /// </summary>
    public List<AutoOperationVariable> Variables { get; set; } = new List<AutoOperationVariable>();
}
