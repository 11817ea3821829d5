namespace Welletec.Plm.AppServer.WebApi.DTO.Integration;

/// <summary>
/// Класс входной модели ручки добавления связи и документа в правило определения документов на основе типов, ссылок и ключевых атрибутов ссылок по именам
/// </summary>
public class AddLinkDeterminationNamesInputDto
{
    /// <summary>
    /// Имя родительского типа связи
    /// </summary>
    public string? ParentTypeName {get; set; }
    
    /// <summary>
    /// Имя дочернего типа связи
    /// </summary>
    public string? ChildTypeName {get; set; }
    
    /// <summary>
    /// Имя связи
    /// </summary>
    public string? LinkName {get; set; }
    
    /// <summary>
    /// Имя документа обозначения.
    /// </summary>
    public string? DocumentName { get; set; }
}
