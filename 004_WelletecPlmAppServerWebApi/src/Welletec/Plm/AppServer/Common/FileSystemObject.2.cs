namespace Welletec.Plm.AppServer.Common;

/// <summary>
/// Файл или папка.
/// </summary>
public class FileSystemObject
{
	/// <summary>
	/// Файл или папка.
	/// </summary>
	public string Name { get; set; }

	/// <summary>
	/// Тип элемента.
	/// </summary>
	public FileSystemObjectType Type { get; set; }
	
	/// <summary>
	/// Дата и время последнего изменения.
	/// </summary>
	public DateTime LastModifiedTime { get; set; }
	
	/// <summary>
	/// Последнее изменение.
	/// </summary>
	public string LastModifiedTimeReadable { get; set; }
	
	/// <summary>
	/// Размер файла.
	/// </summary>
	public string SizeReadable { get; set; }
	
	/// <summary>
	/// Размер файла.
	/// </summary>
	public long? Size { get; set; }
}
