namespace Welletec.Plm.AppServer.Metadata;

/// <summary>
/// Субъект.
/// </summary>
public class MetaSubject
{
	/// <summary>
	/// Идентификатор.
	/// </summary>
	public int Id { get; set; }

	/// <summary>
	/// Тип.
	/// </summary>
	public SubjectType Type { get; set; }

	/// <summary>
	/// Имя.
	/// </summary>
	public string Name { get; set; } = null!;

	/// <summary>
	/// Полное имя.
	/// </summary>
	public string FullName { get; set; } = null!;

	/// <summary>
	/// Путь.
	/// </summary>
	public string Path { get; set; } = null!;

	/// <summary>
	/// SID. Только для типа "Пользователь".
	/// </summary>
	public string? Guid { get; set; }

	/// <summary>
	/// Статус. Только для типа "Пользователь".
	/// </summary>
	public UserStatus Status { get; set; }

	/// <summary>
	/// Идентификатор пользователя в системе единого входа (SSO).
	/// </summary>
	public Guid? IdSSO { get; set; }
}
