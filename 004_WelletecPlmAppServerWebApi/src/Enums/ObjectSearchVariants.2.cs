namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Варианты полнотекстового поиска.
/// </summary>
public enum ObjectSearchVariants
{
    /// <summary>
    /// Содержит.
    /// </summary>
    Contains,

    /// <summary>
    /// Начинается с.
    /// </summary>
    StartWith = 2,

    /// <summary>
    /// Полное совпадение.
    /// </summary>
    FullCoincidence = 4,

    /// <summary>
    /// По маске.
    /// </summary>
    ByMask = 6
}
