namespace Welletec.Plm.AppServer.WebApi.DTO.Sequence;

/// <summary>
/// Входные данные для создания кодировки
/// </summary>
public class InsSequenceInputDto
{
    /// <summary>
    /// Имя
    /// </summary>
    public string? Name { get; set; }
    
    /// <summary>
    /// Формат маски
    /// </summary>
    public string? Format { get; set; }
    
    /// <summary>
    /// Шаг
    /// </summary>
    public int Increment { get; set; }
    
    /// <summary>
    /// Минимальное значение
    /// </summary>
    public int MinValue { get; set; }
    
    /// <summary>
    /// Максимальное значение
    /// </summary>
    public int MaxValue { get; set; }

    /// <summary>
    /// Признак повторяющейся кодировки
    /// </summary>
    public int IsCycled { get; set; }
}
