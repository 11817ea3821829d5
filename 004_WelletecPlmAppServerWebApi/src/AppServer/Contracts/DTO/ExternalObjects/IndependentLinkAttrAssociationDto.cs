using System.Text.Json.Serialization;

namespace AppServer.Contracts.DTO.ExternalObjects;

/// <summary>
/// Класс, описывает объект, связанный с документом, сопоставляемым объектом
/// </summary>
public class IndependentLinkAttrAssociationDto : IndependentAttrAssociationDto, ILinkAttrAssociationDto
{
    /// <summary>
    /// This id is always serialized and defaults to 0. ParentName and LinkName are omitted when
    /// null, while ParentId and LinkId are still written as 0 when unset.
    /// </summary>
    [JsonPropertyName("typeAndTypeId")] 
    public int TypeAndTypeId { get; set; } = 0;

    /// <summary>
    /// Идентификатор объекта к которому должен быть подключен тип.
    /// </summary>
    [JsonPropertyName("parentId")] 
    public int ParentId { get; set; } = 0;

    /// <summary>
    /// Наименование объекта к которому должен быть подключен тип.
    /// </summary>
    [JsonPropertyName("parentName")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? ParentName { get; set; } = null;

    /// <summary>
    /// Идентификатор связанного объекта
    /// </summary>
    [JsonPropertyName("linkId")] 
    public int LinkId { get; set; } = 0;

    /// <summary>
    /// Наименование связанного объекта
    /// </summary>
    [JsonPropertyName("linkName")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? LinkName { get; set; } = null;
}
