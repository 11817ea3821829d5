namespace Welletec.Plm.AppServer.WebApi.DTO.Integration;

/// <summary>
/// Класс входной модели ручки удаления атрибута и документа из правила определения документов на основе типов и атрибутов.
/// </summary>
public class DelAttrDeterminationInputDto
{
    /// <summary>
    /// ID связи типа и атрибута
    /// </summary>
    public int RelationTypeAttributeId {get; set; }
            
    /// <summary>
    /// ID документа.
    /// </summary>
    public int DocumentId { get; set; }
}
