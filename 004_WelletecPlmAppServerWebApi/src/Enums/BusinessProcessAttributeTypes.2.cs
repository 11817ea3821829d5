namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Типы атрибутов бизнес-процессов.
/// </summary>
public enum BusinessProcessAttributeTypes
{
    /// <summary>Строковый.</summary>
    String,

    /// <summary>Целочисленный.</summary>
    Integer,

    /// <summary>Вещественный.</summary>
    RealNumber,

    /// <summary>Дата-время.</summary>
    Date
}
