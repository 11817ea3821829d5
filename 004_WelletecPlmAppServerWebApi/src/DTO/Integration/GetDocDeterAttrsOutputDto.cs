using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration;

/// <summary>
/// Класс выходной модели ручки получения списка атрибутов, документов и соответствующей им типов из правила определения документов на оснвое типов и атрибутов.
/// </summary>
public class GetDocDeterAttrsOutputDto
{
    /// <summary>
    /// ID связи типа и атрибута
    /// </summary>
    [Column("_ID_TYPEATTR")]
    public int RelationTypeAttributeId {get; set; }

    /// <summary>
    /// Тип
    /// </summary>
    [Column("_TYPE")]
    public string? TypeName {get; set; }
    
    /// <summary>
    /// Атрибут
    /// </summary>
    [Column("_ATTR")]
    public string? AttributeName {get; set; }
}
