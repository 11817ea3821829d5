using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration;

/// <summary>
/// Класс входной модели ручки добавления условия в группу условий варианта использования
/// </summary>
public class AddConditionInputDto
{
    /// <summary>
    /// ID группы условий
    /// </summary>
    public int ConditionGroupId { get; set; }

    /// <summary>
    /// ID объекта, участвующего в условиях варианта использования
    /// </summary>
    public int EntityId { get; set; }

    /// <summary>
    /// Тип объекта, участвующего в условиях варианта использования
    /// </summary>
    public ConditionGroupEntityTypes EntityType { get; set; }
    
    /// <summary>
    /// Имя прокси объекта, участвующего в условиях варианта использования
    /// </summary>
    public string? ProxyEntityName { get; set; }
}
