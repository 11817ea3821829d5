using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration;

/// <summary>
/// Класс выходной модели ручки получения списка типов, ссылок, документов и ключевых атрибутов ссылок, соответствующих им из правила определения документов на оснвое типов и атрибутов.
/// </summary>
public class GetDocDeterLinksOutputDto
{
    /// <summary>
    /// ID связи между типами
    /// </summary>
    [Column("_ID_TYPELINK")]
    public int RelationLinkTypesId {get; set; }

    /// <summary>
    /// Родительский тип
    /// </summary>
    [Column("_PARENT")]
    public string? ParentTypeName {get; set; }
    
    /// <summary>
    /// Дочерний тип
    /// </summary>
    [Column("_CHILD")]
    public string? ChildTypeName {get; set; }
    
    /// <summary>
    /// Ссылка
    /// </summary>
    [Column("_LINK")]
    public string? LinkName {get; set; }
            
    /// <summary>
    /// Ключевой атрибут
    /// </summary>
    [Column("_KEY_ATTR")]
    public string? KeyAttribute { get; set; }
}
