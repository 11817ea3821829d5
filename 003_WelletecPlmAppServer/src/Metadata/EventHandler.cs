namespace Welletec.Plm.AppServer.Metadata;

/// <summary>
/// Параметры обработчика события.
/// </summary>
public class EventHandler
{
	/// <summary>
	/// Таймаут (в секундах) выполнения функции обработчика события.
	/// </summary>
	public int Timeout { get; set; }

	/// <summary>
	/// Статус обработчика события.
	/// </summary>
	public int Status { get; set; }

	/// <summary>
	/// Наименование события, обрабатываемого обработчиком.
	/// </summary>
	public string EventName { get; set; } = null!;

	/// <summary>
	/// Описание обработчика события.
	/// </summary>
	public string EventDesc { get; set; } = null!;

	/// <summary>
	/// Идентификатор обработчика события.
	/// </summary>
	public int HandlerId { get; set; }

	/// <summary>
	/// Имя файла, содержащего обработчик (библиотека с расширением ".plg").
	/// </summary>
	public string Filename { get; set; } = null!;

	/// <summary>
	/// Дата и время последнего изменения (в формате UTC).
	/// </summary>
	public DateTime Modified { get; set; }

	/// <summary>
	/// Уникальный строковый идентификатор COM-класса, реализующего обработчик. Только для Windows.
	/// </summary>
	public string Clsid { get; set; } = null!;

	/// <summary>
	/// Порядковый номер обработчика события.
	/// </summary>
	public int EventOrder { get; set; }
}
