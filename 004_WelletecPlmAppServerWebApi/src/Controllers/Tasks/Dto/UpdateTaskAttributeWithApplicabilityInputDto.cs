using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Tasks.Dto;

/// <summary>Входная модель для запроса обновления атрибута задачи</summary>
public sealed class UpdateTaskAttributeWithApplicabilityInputDto
{
    /// <summary>Имя параметра</summary>
    [Required(AllowEmptyStrings = false)]
    public string Name { get; set; } = null!;

    /// <summary>Тип атрибута</summary>
    [Required]
    public TaskAttributeTypes AttributeType { get; set; }

    /// <summary>Список значений</summary>
    [MinLength(0)]
    public string ListItems { get; set; } = string.Empty;

    /// <summary>
    /// Применимость атрибута
    /// </summary>
    [Required]
    public TaskAttributeApplicabilityForCreateOrUpdateTypes Applicability { get; set; } =
        TaskAttributeApplicabilityForCreateOrUpdateTypes.All;
    
    /// <summary>Режим ввода значений атрибута</summary>
    /// <remarks>Если true - значения вводятся только из списка. Если false - значения можно вводить вручную.</remarks>
    [Required]
    public bool OnlyListItems { get; set; }
}
