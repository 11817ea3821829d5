using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integrator;

/// <summary>
/// Класс выходной модели ручки для обновления данных документа обозначения.
/// </summary>
public class RefreshDocumentDataOutputDto
{
    /// <summary>
    /// Тип сообщения
    /// </summary>
    [Column("_MESSAGETYPE")]
    public int MessageType { get; set; }
    
    /// <summary>
    /// ID версии обозначения
    /// </summary>
    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }
    
    /// <summary>
    /// Тип обозначения
    /// </summary>
    [Column("_TYPE")]
    public string? Type { get; set; }
    
    /// <summary>
    /// Обозначения
    /// </summary>
    [Column("_PRODUCT")]
    public string? Product { get; set; }
    
    /// <summary>
    /// Версия обозначения
    /// </summary>
    [Column("_VERSION")]
    public string? Version { get; set; }
    
    /// <summary>
    /// Тип доступа к документу
    /// </summary>
    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }
    
    /// <summary>
    /// Признак блокировки документа
    /// </summary>
    [Column("_LOCKED")]
    public int Locked { get; set; }
    
    /// <summary>
    /// Сообщение типа ошибки
    /// </summary>
    [Column("_MESSAGE")]
    public string? Message { get; set; }
    
    /// <summary>
    /// ID ссылки на документ обозначения с его преобразованиями из других систем
    /// </summary>
    [Column("_ID_LINK")]
    public int IdLink { get; set; }
    
    /// <summary>
    /// Состояние
    /// </summary>
    [Column("_STATE")]
    public string? State { get; set; }
    
    /// <summary>
    /// Имя присоединенного файла обозначения
    /// </summary>
    [Column("_ATTRNAME")]
    public string? AttrName { get; set; }
}
