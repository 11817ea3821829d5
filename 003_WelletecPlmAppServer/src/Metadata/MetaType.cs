namespace Welletec.Plm.AppServer.Metadata;

/// <summary>
/// Тип объекта.
/// </summary>
public class MetaType
{
	/// <summary>
	/// Идентификатор.
	/// </summary>
	public int Id { get; set; }

	/// <summary>
	/// Имя.
	/// </summary>
	public string Name { get; set; } = null!;

	/// <summary>
	/// Признак того, что тип "Документ".
	/// </summary>
	public bool IsDocument { get; set; }

	/// <summary>
	/// Признак того, что тип абстрактный.
	/// </summary>
	public bool IsAbstract { get; set; }

	/// <summary>
	/// Идентификатор родительского типа.
	/// </summary>
	public int ParentId { get; set; }

	/// <summary>
	/// Нативное имя для серверных типов.
	/// </summary>
	public string ServerNativeName { get; set; } = null!;
}
