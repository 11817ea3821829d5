namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Dto представляющий подразделение
/// </summary>
public sealed class UnitDto
{
    /// <summary>
    /// Идентификатор подразделения
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Наименование подразделения
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Является ли подразделение головным
    /// </summary>
    public bool IsHeaderUnit { get; set; }

    /// <summary>
    /// Идентификатор родительского элемента
    /// </summary>
    public int? ParentUnitId { get; set; }

    /// <summary>
    /// Номер телефона и факса
    /// </summary>
    public string? Phone { get; set; }

    /// <summary>
    /// Адрес домашней страницы
    /// </summary>
    public string? WebPage { get; set; }

    /// <summary>
    /// Код
    /// </summary>
    public string? Code { get; set; }

    /// <summary>
    /// Описание подразделения
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// Идентификатор подразделения в Active Directory
    /// </summary>
    public Guid? SSOGuid { get; set; }
}
