using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.Common.Mapping;
using System;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;
/// <summary>
/// Описывает модель автооперации.
/// </summary>
public class AutoOperationInfo
{
	/// <summary>
	/// Идентификатор автооперации.
	/// </summary>
	public int Id { get; set; }
    /// <summary>
    /// Идентификатор в колоннке связки оперций с маршрутами.
    /// </summary>
    [Column("_ID_OPER_DESCR")]
	public int OperationDescriptionId { get; set; }
	/// <summary>
	/// Имя автооперации.
	/// </summary>
	[Column("_NAME")]
	public string Name { get; set; }
	/// <summary>
	/// Текст модуля.
	/// </summary>
	[Column("_ACTION")]
	public string ScriptText { get; set; }
	/// <summary>
	/// Текст переменных.
	/// </summary>
	[Column("_VARIABLE")]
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
	/// Обладает ли данное событие задержкой для ожидания.
	/// </summary>
	[Column("_IS_WAIT")]
	public bool IsWait { get; set; }
	/// <summary>
	/// Тип модуля.
	/// </summary>
	[Column("_TYPE")]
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
	/// Идентификатор общей автооперации по требованию.
	/// </summary>
	[Column("_SCRIPT_GUID")]
	public Guid? HandlerId { get; set; }
    /// <summary>
/// Переменные автооперации.
/// </summary>
public List<AutoOperationVariable> Variables { get; set; } = new List<AutoOperationVariable>();
}
