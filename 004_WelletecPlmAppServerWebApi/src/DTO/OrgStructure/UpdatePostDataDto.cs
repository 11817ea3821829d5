namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Dto представляющий данные для обновления должности
/// </summary>
public sealed class UpdatePostDataDto
{
    /// <summary>
    /// Новое наименование должности
    /// </summary>
    public string NewName { get; set; }

    /// <summary>
    /// Новый идентификатор подразделения, в которое будет перенесена должность
    /// </summary>
    public int NewUnitId { get; set; }

    /// <summary>
    /// Описание
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// Код
    /// </summary>
    public string? Code { get; set; }

    /// <summary>
    /// является ли должность руководящей
    /// </summary>
    public bool IsManager { get; set; }

    /// <summary>
    /// может ли должность иметь замещающие должности
    /// </summary>
    public bool CanHaveDeputies { get; set; }
}
