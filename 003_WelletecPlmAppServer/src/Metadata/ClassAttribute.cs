namespace Welletec.Plm.AppServer.Metadata;

/// <summary>
/// Соответствие атрибута в редакторе данных и атрибута в объектной модели библиотеки сервера.
/// </summary>
public class ClassAttribute
{
	/// <summary>
	/// Наименование атрибута в редакторе данных.
	/// </summary>
	public string AttributeName { get; set; } = null!;

	/// <summary>
	/// Наименование атрибута в объектной модели библиотеки сервера.
	/// </summary>
	public string BoAttribute { get; set; } = null!;

	/// <summary>
	/// Тип атрибута в редакторе данных.
	/// </summary>
	public AttributeType AttributeType { get; set; }
}
