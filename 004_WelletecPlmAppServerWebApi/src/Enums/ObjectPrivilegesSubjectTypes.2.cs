namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Типы субъектов, которым можно назначать привилегии на объект.
/// </summary>
public enum ObjectPrivilegesSubjectTypes
{
    /// <summary>Пользователь.</summary>
    User,

    /// <summary>Пост.</summary>
    Post,

    /// <summary>Подразделение.</summary>
    Unit
}
