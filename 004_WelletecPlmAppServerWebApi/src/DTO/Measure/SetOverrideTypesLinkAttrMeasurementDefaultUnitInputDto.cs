using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure;

/// <summary>
/// Класс моделей входных данных для ручки добавления признака единицы измерения по умолчанию для линка по наследованному типу.
/// </summary>
public class SetOverrideTypesLinkAttrMeasurementDefaultUnitInputDto
{
    /// <summary>
    /// GUID единицы измерения для установки в качестве единицы измерения по умолчанию.
    /// </summary>
    [Required]
    [MinLength(1)]
    public string? UnitGuid { get; set; }
}
