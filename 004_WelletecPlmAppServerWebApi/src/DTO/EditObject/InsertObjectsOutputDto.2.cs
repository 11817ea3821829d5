namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject;

/// <summary>
/// Result of one insert. ErrorMessage carries the failure text when IsSuccess is false. Guid is
/// non-nullable here, unlike the input, so an unset value comes back as an all-zero Guid rather
/// than null. The id fields default to zero when unset.
/// </summary>
public sealed class InsertObjectsOutputDto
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
    /// Идентификатор родительской версии
    /// </summary>
    public int ParentVersionId{ get; set; }

    /// <summary>
    /// Имя типа объекта
    /// </summary>
    public string TypeName{ get; set; }
    
    /// <summary>
    /// Имя объекта
    /// </summary>
    public string ProductName{ get; set; }
    
    /// <summary>
    /// Номер версии
    /// </summary>
    public string VersionNumber{ get; set; }
    
    /// <summary>
    /// Идентификатор версии
    /// </summary>
    public int VersionId { get; set; }
    
    /// <summary>
    /// Идентификатор связи
    /// </summary>
    public int LinkId { get; set; }
    
    /// <summary>
    /// Guid сущности
    /// </summary>
    public Guid Guid { get; set; }
}
