namespace Welletec.Plm.AppServer.WebApi.DTO.Measure;

/// <summary>
/// Класс входной модели получения таблицы единиц измерения по типу для ссылки.
/// </summary>
public class GetTypeTypeEntitysInputDto
{
    /// <summary>
    /// ID родителя.
    /// </summary>
    public int ParentId { get; set; }
    
    /// <summary>
    /// ID дочернего типа.
    /// </summary>
    public int ChildId { get; set; }
    
    /// <summary>
    /// Наименование.
    /// </summary>
    public string LinkName { get; set; }
}
