using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;

/// <summary>
/// Данные, необходимые для создания группы типовых процессов
/// </summary>
public sealed class CreateGroupOfTypicalProcessesInputDto
{
    /// <summary>
    /// Имя группы
    /// </summary>
    [Required(AllowEmptyStrings = false)]
    public string Name { get; set; }

    /// <summary>
    /// Описание группы
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// Id родительской группы
    /// </summary>
    public int? ParentGroupId { get; set; }

    /// <summary>
    /// Признак, наследуются права родительской группы или нет
    /// </summary>
    public bool IsRightDerived { get; set; } = true;
}
