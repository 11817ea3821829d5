namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Dto представляющий данные для регистрации должности
/// </summary>
public sealed class RegisterPostDto
{
    /// <summary>
    /// Наименование регистрируемой должности
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Идентификатор подразделения, в котором регистрируется должность
    /// </summary>
    public int UnitId { get; set; }

    /// <summary>
    /// Описание регистрируемой должности
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// Код регистрируемой должности
    /// </summary>
    public string? Code { get; set; }

    /// <summary>
    /// является ли регистрируемая должность руководящей
    /// </summary>
    public bool IsManager { get; set; }

    /// <summary>
    /// может ли регистрируемая должность иметь замещающие должности
    /// </summary>
    public bool CanHaveDeputies { get; set; }
}
