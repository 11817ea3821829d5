namespace Welletec.Plm.AppServer.Metadata;

/// <summary>
/// Метаатрибут.
/// </summary>
public class MetaAttribute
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
	/// Тип.
	/// </summary>
	public AttributeType Type { get; set; }

	/// <summary>
	/// Значение по умолчанию.
	/// </summary>
	public string? DefaultValue { get; set; }

	/// <summary>
	/// Список значений. Только для типа "ListValue".
	/// </summary>
	public string? ListValue { get; set; }

	/// <summary>
	/// Признак того, что значения могут быть только из списка.
	/// </summary>
	public bool OnlyListItems { get; set; }

	/// <summary>
	/// Признак того, что атрибут является системным.
	/// </summary>
	public bool IsSystem { get; set; }

	/// <summary>
	/// Идентификатор единицы измерения.
	/// </summary>
	public string? IdMeasure { get; set; }

	/// <summary>
	/// Проверка, является ли тип BLOB-ом. Актуально только для библиотеки Welletec.Plm.Server.Package (dll_server_package.dll).
	/// </summary>
	public static bool IsBlob(int type) => IsBlob((AttributeType)type);

	/// <summary>
	/// Проверка, является ли тип BLOB-ом. Актуально только для библиотеки Welletec.Plm.Server.Package (dll_server_package.dll).
	/// </summary>
	public static bool IsBlob(MetaAttribute attr) => IsBlob(attr.Type);

	/// <summary>
	/// Проверка, является ли тип BLOB-ом. Актуально только для библиотеки Welletec.Plm.Server.Package (dll_server_package.dll).
	/// </summary>
	public static bool IsBlob(AttributeType type) => type == AttributeType.Text || type == AttributeType.Image || type == AttributeType.Binary;

	/// <summary>
	/// Проверка, является ли тип числовым. Актуально только для библиотеки Welletec.Plm.Server.Package (dll_server_package.dll).
	/// </summary>
	public static bool IsNumeric(int type) => IsNumeric((AttributeType)type);

	/// <summary>
	/// Проверка, является ли тип числовым. Актуально только для библиотеки Welletec.Plm.Server.Package (dll_server_package.dll).
	/// </summary>
	public static bool IsNumeric(AttributeType type) => type == AttributeType.Integer || type == AttributeType.Double;
}
