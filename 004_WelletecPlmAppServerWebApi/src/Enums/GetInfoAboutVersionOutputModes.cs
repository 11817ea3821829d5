namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Режимы получения данных о версии.
/// </summary>
/// <remarks>
/// Старое название режима - GetInfoAboutLinkOutputModes.
/// </remarks>
public enum GetInfoAboutVersionOutputModes
{
    /// <summary>Атрибуты объекта, исключая системные атрибуты.</summary>
	Object_attributes_exclude_system_attributes = 2,

    /// <summary>Все атрибуты объекта.</summary>
	All_object_attributes = 3,

    /// <summary>Файлы документа.</summary>
	Document_files = 7,

    /// <summary>Состояния для перехода.</summary>
	States_for_transition = 9,

    /// <summary>Объекты для построения пути к объекту.</summary>
    Objects_for_build_object_path = 10,

    /// <summary>Пользователь, чьё рабочее пространство заблокировало объект.</summary>
	User_whose_work_project_has_locked_object = 12,

    /// <summary>Пользователь, который владел и изменил объект.</summary>
    User_which_owned_and_changed_object = 13,

    /// <summary>Полная информация об объекте.</summary>
	Object_full_info = 15,

    /// <summary>Бизнес-объекты объекта.</summary>
	Object_BO_data = 16,

    /// <summary>Элементы подписи.</summary>
	Object_sign_roles = 19,

    /// <summary>Варианты изменения.</summary>
	Object_change_variants = 20,

    /// <summary>Пользователи, подразделения и посты, которые получили права на объект как объект прав.</summary>
    Users_and_posts_and_units_which_have_direct_rights_from_object = 22,

    /// <summary>Пользователи, подразделения и посты, которые получили права от состояния типа объекта как роль.</summary>
    Users_and_posts_and_units_which_have_role_rights_from_object_type_and_state = 23
}
