namespace Welletec.Plm.AppServer.WebApi.DTO.Integration;

/// <summary>
/// Класс входной модели ручки удаления связи и документа из правила определения документов на основе типов, ссылок и ключевых атрибутов ссылок
/// </summary>
public class DelLinkDeterminationInputDto
{
    /// <summary>
    /// ID связи между типами
    /// </summary>
    public int RelationLinkTypesId {get; set; }
               
    /// <summary>
    /// ID документа обозначения
    /// </summary>
    public int DocumentId { get; set; }
}
