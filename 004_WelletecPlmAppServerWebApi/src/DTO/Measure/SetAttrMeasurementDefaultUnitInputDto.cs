using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure;

/// <summary>
/// Входная модель установки единицы измерения для атрибута типа.
/// </summary>
public sealed class SetAttrMeasurementDefaultUnitInputDto
{
    /// <summary>
    /// GUID единицы измерения для установки в качестве единицы измерения по умолчанию.
    /// </summary>
    [Required]
    [MinLength(1)]
    public string? UnitGuid { get; set; }
}
