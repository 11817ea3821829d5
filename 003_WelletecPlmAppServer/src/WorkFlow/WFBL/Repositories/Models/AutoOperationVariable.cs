using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;

/// <summary>
/// Описывает переменную автооперации.
/// </summary>
public sealed class AutoOperationVariable
{
	/// <summary>
	/// Имя переменной.
	/// </summary>
	public string Name { get; set; }
	/// <summary>
	/// Тип переменной.
	/// </summary>
	public AutoOperationVariablesTypes Type { get; set; }
	/// <summary>
	/// Замещающее значение из дефолтного переменного.
	/// </summary>
	public string Value { get; set; }
	/// <summary>
	/// Доступно ли изменение переменной.
	/// </summary>
	public bool IsReadonly { get; set; }
}
