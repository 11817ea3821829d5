using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;

/// <summary>
/// Описывает модель этапа.
/// </summary>
public sealed class NextStage
{
	/// <summary>
	/// Идентификатор этапа.
	/// </summary>
	[Column("_ID_ITEM")]
	public int Id { get; set; }
    /// <summary>
    /// Тип элемента.
    /// </summary>
    [Column("_ITEM_TYPE")]
    public RouteItemTypes ItemType { get; set; }
    /// <summary>
    /// Состояние элемента.
    /// </summary>
    [Column("_ITEM_STATE")]
    public RouteItemStates State { get; set; }
	/// <summary>
	/// Очередь исполнения следующего элемента.
	/// </summary>
	[Column("_SEQ_TYPE")]
	public RouteItemSequenceTypes_V2 SeqType { get; set; }
	/// <summary>
	/// Текст в текст-редакторе.
	/// </summary>
	[Column("_TASK")]
	public string TaskText { get; set; }
	/// <summary>
	/// Является ли этап активным.
	/// </summary>
	[Column("_ACTIVE")]
	public int? IsActive { get; set; }
	/// <summary>
	/// Признак можно ли нажать на кнопку.
	/// </summary>
	public int Enabled { get; set; }
}
