using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration;

/// <summary>
/// Класс выходной модели ручки получения списка прокси объектов.
/// </summary>
public class GetProxiesOutputDto
{
    /// <summary>
    /// ID прокси
    /// </summary>
    [Column("_ID")]
    public int Id {get; set; }
    
    /// <summary>
    /// Имя прокси
    /// </summary>
    [Column("_NAME")]
    public string? Name {get; set; }
    
    /// <summary>
    /// Имя модуля, с которым интегрируется прокси
    /// </summary>
    [Column("_MODULE")]
    public string? ModuleName {get; set; }
    
    /// <summary>
    /// ID группы условий
    /// </summary>
    [ColumnNullable("_ID_CONDITIONS")]
    public int? ConditionGroupId {get; set; }
    
    /// <summary>
    /// Содержимое прокси
    /// </summary>
    [Column("_CONTENT")]
    public byte[]? Content {get; set; }
    
    /// <summary>
    /// Разрешено ли создание
    /// </summary>
    [Column("_CAN_CREATE")]
    public int CanCreate {get; set; }
    
    /// <summary>
    /// Разрешено ли открытие
    /// </summary>
    [Column("_CAN_OPEN")]
    public int CanOpen {get; set; }
    
    /// <summary>
    /// Разрешено ли чтение
    /// </summary>
    [Column("_CAN_READ")]
    public int CanRead {get; set; }
}
