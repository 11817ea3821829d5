namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Варианты вида связи.
/// </summary>
public enum LinkTypeVariants
{
    /// <summary>
    /// Вертикальная.
    /// </summary>
    Vertical,

    /// <summary>
    /// Горизонтальная.
    /// </summary>
    Horizontal
}
