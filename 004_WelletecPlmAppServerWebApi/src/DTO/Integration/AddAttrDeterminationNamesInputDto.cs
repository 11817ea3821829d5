namespace Welletec.Plm.AppServer.WebApi.DTO.Integration;

/// <summary>
/// Класс входной модели ручки добавления атрибута и документа в правило определения документов на основе типов и атрибутов по имени
/// </summary>
public class AddAttrDeterminationNamesInputDto
{
    /// <summary>
    /// Имя типа
    /// </summary>
    public string? TypeName { get; set; }
    
    /// <summary>
    /// Имя атрибута
    /// </summary>
    public string? AttributeName { get; set; }

    /// <summary>
    /// Имя документа
    /// </summary>
    public string? DocumentName { get; set; }
}
