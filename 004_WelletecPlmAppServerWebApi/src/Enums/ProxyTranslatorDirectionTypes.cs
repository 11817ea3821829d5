namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Возможные варианты направления атрибута транслятора прокси-объекта.
/// </summary>
public enum ProxyTranslatorDirectionTypes
{
    /// <summary>
    /// Входящий (input).
    /// </summary>
    Input = 1,

    /// <summary>
    /// Исходящий (output).
    /// </summary>
    Output = 2,

    /// <summary>
    /// Универсальный (inOut).
    /// </summary>
    Universal = 3
}
