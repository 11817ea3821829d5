namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// This has the same numbers as GetInfoAboutTypeOutputModes plus 4. A value of the older enum
	/// casts to the same member here.
	/// </summary>
	public enum GetInfoAboutTypeOutputModes_V4
	{
		// Статусы(без учета доступности статусов типу и объекту)
		States_without_taking_into_access_to_type_and_state = 2,
		
		// Статусы(с учетом доступности статусов типу и объекту)
		States_taking_into_access_to_type_and_state = 3,
		
		// Типы, с которыми объект данного типа связан любыми связями в любом направлении
		Types_with_which_object_of_type_connected_any_links_and_any_direction = 4,
		
		// Прокси, в которых производится редактирование документов
		Proxies_where_document_is_being_edited = 6,
		
		// Гиды классов
		Classes_guide = 9,
		
		// Внешние свойства
		External_attributes = 10,
		
		// Связи
		Links = 11,
		
		// Свойства с учетом возможности переопределения
		Attributes_taking_into_possible_overriding = 12,
		
		// Свойства с учетом уровня доступа, состояния и в т.ч. служебные
		Attributes_with_access_level_taking_into_state_including_service = 13
	}
}
