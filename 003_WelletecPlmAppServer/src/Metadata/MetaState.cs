namespace Welletec.Plm.AppServer.Metadata;

/// <summary>
/// Состояние жизненного цикла.
/// </summary>
public class MetaState
{
	/// <summary>
	/// Идентификатор состояния.
	/// </summary>
	public int StateId { get; set; }

	/// <summary>
	/// Имя.
	/// </summary>
	public string Name { get; set; } = null!;
}
