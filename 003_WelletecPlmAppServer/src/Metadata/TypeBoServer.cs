namespace Welletec.Plm.AppServer.Metadata;

/// <summary>
/// Параметры объектной модели библиотеки сервера. Заполняется только для типов, наследующих тип Объект из библиотеки БД клиента.
/// </summary>
public class TypeBoServer
{
	/// <summary>
	/// Наименование объектной модели библиотеки сервера для отображения в списке при выборе объектной модели.
	/// </summary>
	public string DisplayName { get; set; } = null!;

	/// <summary>
	/// Идентификатор класса объектной модели библиотеки сервера (программный идентификатор).
	/// </summary>
	public string ServerProgId { get; set; } = null!;

	/// <summary>
	/// Идентификатор класса объектной модели клиентской библиотеки. Требуется для создания версии.
	/// </summary>
	public string ClientProgId { get; set; } = null!;

	/// <summary>
	/// Параметры, зарезервированные для использования в дальнейшем.
	/// </summary>
	public int Options { get; set; }

	/// <summary>
	/// Строка соединения с БД клиента, устанавливаемого объектной моделью библиотеки сервера.
	/// </summary>
	public string ConnectionString { get; set; } = null!;
}
