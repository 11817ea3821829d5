namespace Welletec.Plm.AppServer.WebApi.DTO.Integrator;

/// <summary>
/// Класс входной модели ручки для обновления данных документа обозначения.
/// </summary>
public class RefreshDocumentDataInputDto
{
    /// <summary>
    /// ID версии обозначения.
    /// </summary>
    public int IdVersion { get; set; }
    
    /// <summary>
    /// ID обозначения.
    /// </summary>
    public int IdDocument { get; set; }
    
    /// <summary>
    /// Тип ссылки
    /// </summary>
    public string? LinkType { get; set; }
    
    /// <summary>
    /// Имя файла обозначения
    /// </summary>
    public string? FileName { get; set; }
    
    /// <summary>
    /// Полный путь к файлу обозначения
    /// </summary>
    public string? FullFilePath { get; set; }
    
    /// <summary>
    /// Массив байтов обозначения
    /// </summary>
    public byte[] Data { get; set; }
    
    /// <summary>
    /// Режим резервирования
    /// </summary>
    public int Mode { get; set; }
}
