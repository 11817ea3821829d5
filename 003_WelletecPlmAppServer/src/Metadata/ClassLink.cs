namespace Welletec.Plm.AppServer.Metadata;

/// <summary>
/// Соответствие связи в редакторе данных и связи в объектной модели библиотеки сервера.
/// </summary>
public class ClassLink
{
	/// <summary>
	/// Наименование типа (метатипа) связи.
	/// </summary>
	public string LinkTypeName { get; set; } = null!;

	/// <summary>
	/// Наименование типа связываемого объекта.
	/// </summary>
	public string ChildTypeName { get; set; } = null!;

	/// <summary>
	/// Тип (BoType) связи в объектной модели библиотеки сервера.
	/// </summary>
	public int LinkBoId { get; set; }

	/// <summary>
	/// Наименование функции для получения кода объекта в объектной модели библиотеки сервера.
	/// </summary>
	public string BoCode { get; set; } = null!;

	/// <summary>
	/// Наименование функции для получения количества объектов по связи "один - ко - многим" в объектной модели библиотеки сервера.
	/// </summary>
	public string BoQuantity { get; set; } = null!;
}
