namespace Welletec.Plm.AppServer.Metadata;

/// <summary>
/// Тип связи объектов.
/// </summary>
public class MetaLinkType
{
	/// <summary>
	/// Идентификатор.
	/// </summary>
	public int Id { get; set; }

	/// <summary>
	/// Имя наследующее от ссылающегося (при go-deep).
	/// </summary>
	public string Name { get; set; } = null!;

	/// <summary>
	/// Имя наследующее от указуемого.
	/// </summary>
	public string InverseName { get; set; } = null!;

	/// <summary>
	/// Признак горизонтальной связи (все объекты, связанные горизонтальной связью между собой, находятся на одной вертикали).
	/// </summary>
	public bool IsHorizontal { get; set; }
}
