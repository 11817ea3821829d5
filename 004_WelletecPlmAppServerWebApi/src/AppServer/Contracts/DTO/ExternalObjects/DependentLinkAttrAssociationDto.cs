using System.Text.Json.Serialization;

namespace AppServer.Contracts.DTO.ExternalObjects;

/// <summary>
/// Класс, описывает объект, связанный с документом, сопоставляемым объектом
/// </summary>
public class DependentLinkAttrAssociationDto : DependentAttrAssociationDto, ILinkAttrAssociationDto
{
    /// <summary>
    /// This id is always written to JSON and is 0 when missing. The name fields of this class are
    /// dropped from the output when null, but their id fields are still written.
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
