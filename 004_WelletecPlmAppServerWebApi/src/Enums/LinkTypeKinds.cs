namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Способы отображения горизонтальных связей.
/// </summary>
public enum LinkTypeKinds
{
    /// <summary>
    /// Вертикальная связь.
    /// </summary>
    Vertical,

    /// <summary>
    /// Горизонтальная связь.
    /// </summary>
    Horizontal
}
