using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration;

/// <summary>
/// Класс входной модели ручки удаления условия
/// </summary>
public class DelConditionInputDto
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
}
