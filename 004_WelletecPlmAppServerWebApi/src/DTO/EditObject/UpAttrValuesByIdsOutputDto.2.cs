namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject;

/// <summary>
/// Result of one attribute update, echoing the version id and attribute name so a caller can match
/// results to requests.
/// </summary>
public sealed class UpAttrValuesByIdsOutputDto
{
    /// <summary>
    /// Успешность операции
    /// </summary>
    public bool IsSuccess { get; set; }

    /// <summary>
    /// Описание ошибки
    /// </summary>
    public string ErrorMessage { get; set; }
    
    /// <summary>
    /// Идентификатор версии
    /// </summary>
    public int VersionId { get; set; }
    
    /// <summary>
    /// Имя изменённого атрибута
    /// </summary>
    public string AttributeName { get; set; }
}
