using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integrator;

/// <summary>
/// Класс выходной модели получения списка зарезервированных файлов.
/// </summary>
public class GetOpenedFilesOutputDto
{
    /// <summary>
    /// ID ссылки.
    /// </summary>
    [Column("_ID_LINK")]
    public int IdLink {get; set; }
    
    /// <summary>
    /// Тип ссылки.
    /// </summary>
    [Column("_LINKTYPE")]
    public string? LinkType {get; set; }
    
    /// <summary>
    /// ID родителя.
    /// </summary>
    [Column("_ID_PARENT")]
    public int IdParent {get; set; }
    
    /// <summary>
    /// Тип родителя.
    /// </summary>
    [Column("_PARENT_TYPE")]
    public string? ParentType {get; set; }
    
    /// <summary>
    /// Изделие родителя.
    /// </summary>
    [Column("_PARENT_PRODUCT")]
    public string? ParentProduct {get; set; }
    
    /// <summary>
    /// Версия родителя.
    /// </summary>
    [Column("_PARENT_VERSION")]
    public string? ParentVersion {get; set; }
    
    /// <summary>
    /// ID версии обозначения.
    /// </summary>
    [Column("_ID_VERSION")]
    public int IdVersion {get; set; }
    
    /// <summary>
    /// Тип обозначения.
    /// </summary>
    [Column("_TYPE")]
    public string? Type {get; set; }
    
    /// <summary>
    /// Обозначение.
    /// </summary>
    [Column("_PRODUCT")]
    public string? Product {get; set; }
    
    /// <summary>
    /// Версия обозначения.
    /// </summary>
    [Column("_VERSION")]
    public string? Version {get; set; }
    
    /// <summary>
    /// Имя файла обозначения.
    /// </summary>
    [Column("_FILENAME")]
    public string? FileName {get; set; }
    
    /// <summary>
    /// ID файла обозначения.
    /// </summary>
    [Column("_LOCALNAME")]
    public string? LocalName {get; set; }
    
    /// <summary>
    /// ID варианта использования.
    /// </summary>
    [Column("_ID_USECASE")]
    public int IdUseCase {get; set; }
    
    /// <summary>
    /// Статус файла.
    /// </summary>
    [Column("_STATUS")]
    public int Status {get; set; }
}
