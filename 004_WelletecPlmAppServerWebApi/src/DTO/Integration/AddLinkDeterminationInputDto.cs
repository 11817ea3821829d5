namespace Welletec.Plm.AppServer.WebApi.DTO.Integration;

/// <summary>
/// Класс входной модели ручки добавления связи и документа в правило определения документов на основе типов, ссылок и ключевых атрибутов ссылок
/// </summary>
public class AddLinkDeterminationInputDto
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
