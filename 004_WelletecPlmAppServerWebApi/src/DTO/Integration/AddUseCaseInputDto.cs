namespace Welletec.Plm.AppServer.WebApi.DTO.Integration;

/// <summary>
/// Класс входной модели ручки добавления варианта использования
/// </summary>
public class AddUseCaseInputDto
{
    /// <summary>
    /// ID прокси
    /// </summary>
    public int ProxyId {get; set; }
    
    /// <summary>
    /// ID документа обозначения
    /// </summary>
    public int DocumentId {get; set; }
    
    /// <summary>
    /// ID родительского варианта использования
    /// </summary>
    public int? ParentId {get; set; }
    
    /// <summary>
    /// Описание варианта использования
    /// </summary>
    public string? Description {get; set; }
    
    /// <summary>
    /// ID транслятора входа
    /// </summary>
    public int? InputTranslatorId {get; set; }
    
    /// <summary>
    /// ID транслятора выхода
    /// </summary>
    public int? OutputTranslatorId {get; set; }
    
    /// <summary>
    /// Список расширений
    /// </summary>
    public string? ExtensionsList {get; set; }
    
    /// <summary>
    /// ID группы условий
    /// </summary>
    public int? ConditionGroupId {get; set; }
}
