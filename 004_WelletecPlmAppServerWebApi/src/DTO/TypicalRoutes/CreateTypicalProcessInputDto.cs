using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;

/// <summary>
/// Данные, необходимые для создания типового процесса
/// </summary>
public sealed class CreateTypicalProcessInputDto : IValidatableObject
{
    /// <summary>
    /// Имя типового процесса. Обязательно, если не строится по шаблону.
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// Id родительской группы. Обязательно, если не строится по шаблону.
    /// </summary>
    public int? ParentGroupId { get; set; }

    /// <summary>
    /// Описание типового процесса.
    /// </summary>
    public string Description { get; set; } = string.Empty;

    /// <summary>
    /// Признак, присваиваемые права по умолчанию у типового процесса наследуются от родительской группы или нет
    /// </summary>
    public bool IsRightDerived { get; set; } = true;

    /// <summary>
    /// Признак, строится типовой процесс по шаблону или нет. Если строится
    /// по шаблону, то можно оставить имя пустым.
    /// </summary>
    public bool AutoNamed { get; set; }

    /// <summary>
    /// Признак, доступен для использования типовой процесс или нет
    /// </summary>
    public bool IsEnabled { get; set; }

    /// <inheritdoc />
    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        if (!AutoNamed && string.IsNullOrWhiteSpace(Name))
            yield return new ValidationResult("The Name field is required.", new[] { nameof(Name) });
    }
}
