using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration;

/// <summary>
/// Класс выходной модели ручки получения условий и объектов из группы для варианта использования
/// </summary>
public class GetCondGroupOutputDto
{
    /// <summary>
    /// Тип объекта
    /// </summary>
    [Column("_ENTY_CODE")]
    public ConditionGroupEntityTypes EntityType { get; set; }
    
    /// <summary>
    /// ID объекта
    /// </summary>
    [Column("_ID")]
    public int EntityId { get; set; }
    
    /// <summary>
    /// Имя объекта
    /// </summary>
    [Column("_NAME")]
    public string? EntityName { get; set; }
    
    /// <summary>
    /// Имя прокси объекта
    /// </summary>
    [Column("_PROXYNAME")]
    public string? ProxyEntityName { get; set; }
}
