namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Возможные варианты наличия объекта доступа (пользователя, поста, подразделения) в разных представлениях.
/// </summary>
public enum ExistsObjectStatuses
{
    /// <summary>Объекта нет нигде.</summary>
    ObjectIsMissingEverywhere = 0,

    /// <summary>Объект есть только в базе данных.</summary>
    ObjectExistsOnlyInDatabase = 1,

    /// <summary>Объект есть только в рабочем пространстве.</summary>
    ObjectExistsOnlyInCheckOut = 2,

    /// <summary>Объект есть везде.</summary>
    ObjectExistsEverywhere = 3
}
