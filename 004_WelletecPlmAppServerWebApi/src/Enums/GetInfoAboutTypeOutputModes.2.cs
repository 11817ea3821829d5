namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Режимы получения информации о типе.
/// </summary>
/// <remarks>
/// Старое название режима - GetInfoAboutTypeOutputModes.
/// </remarks>
public enum GetInfoAboutTypeOutputModes
{
    /// <summary>Состояния без учёта доступа к типу и состоянию.</summary>
    States_without_taking_into_access_to_type_and_state = 2,

    /// <summary>Состояния с учётом доступа к типу и состояния.</summary>
    States_taking_into_access_to_type_and_state = 3,

    /// <summary>Прокси-объекты, в которых документ редактируется.</summary>
    Proxies_where_document_is_being_edited = 6,

    /// <summary>Справочник классов.</summary>
    Classes_guide = 9,

    /// <summary>Внешние атрибуты.</summary>
    External_attributes = 10,

    /// <summary>Связи.</summary>
    Links = 11,

    /// <summary>Атрибуты с учётом возможного переопределения.</summary>
    Attributes_taking_into_possible_overriding = 12
}
