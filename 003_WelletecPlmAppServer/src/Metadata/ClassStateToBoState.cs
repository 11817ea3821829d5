namespace Welletec.Plm.AppServer.Metadata;

/// <summary>
/// Соответствие состояния типа в библиотеке клиента и состояние типа в объектной модели библиотеки сервера.
/// </summary>
public class ClassStateToBoState
{
	/// <summary>
	/// Наименование состояния типа в библиотеке клиента.
	/// </summary>
	public string TypeState { get; set; } = null!;

	/// <summary>
	/// Наименование состояния типа в в объектной модели библиотеки сервера.
	/// </summary>
	public string BoState { get; set; } = null!;
}
