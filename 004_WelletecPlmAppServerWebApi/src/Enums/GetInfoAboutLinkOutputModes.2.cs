namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Режимы получения данных о связи.
/// </summary>
/// <remarks>
/// Старое название режима GetInfoAboutLinkOutputModes.
/// </remarks>
public enum GetInfoAboutLinkOutputModes
{
    /// <summary>Основная информация о связи между объектами.</summary>
    Common_info_about_link_between_objects = 1,

    /// <summary>Связанный пара объектов (объект слева от связи, объект справа от связи).</summary>
    Objects_associated_link = 2
}
