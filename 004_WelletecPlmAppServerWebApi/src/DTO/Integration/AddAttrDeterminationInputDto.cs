namespace Welletec.Plm.AppServer.WebApi.DTO.Integration;

/// <summary>
/// Класс входной модели ручки добавления атрибута и документа в правило определения документов на основе типов и атрибутов
/// </summary>
public class AddAttrDeterminationInputDto
{
    /// <summary>
    /// ID связи типа и атрибута
    /// </summary>
    public int RelationTypeAttributeId { get; set; }
            
    /// <summary>
    /// ID документа обозначения
    /// </summary>
    public int DocumentId { get; set; }
}
