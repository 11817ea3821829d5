namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Возможные варианты языков транслятора прокси-объекта.
/// </summary>
public enum ProxyTranslatorLanguageTypes
{
    /// <summary>
    /// Visual Basic.
    /// </summary>
    VisualBasic,

    /// <summary>
    /// JavaScript.
    /// </summary>
    JavaScript,

    /// <summary>
    /// Python.
    /// </summary>
    Python,

    /// <summary>
    /// Библиоткеа DLL.
    /// </summary>
    Dll
}
