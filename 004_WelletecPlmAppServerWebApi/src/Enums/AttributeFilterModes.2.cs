namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Режимы фильтрации атрибутов.
/// </summary>
public enum AttributeFilterModes
{
    /// <summary>
    /// Возвращать все атрибуты.
    /// </summary>
    All,

    /// <summary>
    /// Возвращать только простые атрибуты, без системных.
    /// </summary>
    OnlySimple,

    /// <summary>
    /// Возвращать только системные атрибуты, без простых.
    /// </summary>
    OnlySystem
}
