namespace Welletec.Plm.AppServer.Metadata;

/// <summary>
/// Класс (тип) библиотеки клиента.
/// </summary>
public class TypeClass
{
	/// <summary>
	/// Идентификатор класса в таблице ClientTypeClassName библиотеки клиента.
	/// </summary>
	public string Class { get; set; } = null!;

	/// <summary>
	/// Поставщик атрибутов.
	/// </summary>
	public string ProductSource { get; set; } = null!;

	/// <summary>
	/// Поставщик состояний.
	/// </summary>
	public string StateSource { get; set; } = null!;

	/// <summary>
	/// Уникальный идентификатор типа в объектной модели библиотеки сервера.
	/// </summary>
	public int Id { get; set; }
}
