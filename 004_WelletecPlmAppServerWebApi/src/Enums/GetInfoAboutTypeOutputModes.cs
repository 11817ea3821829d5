namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// The numbers are sparse: 2, 3, 6 and 9 to 13. The _V4 variant adds 4 and keeps the rest.
	/// </summary>
	public enum GetInfoAboutTypeOutputModes
	{
		// Статусы(без учета доступности статусов типу и объекту)
		States_without_taking_into_access_to_type_and_state = 2,
		
		// Статусы(с учетом доступности статусов типу и объекту)
		States_taking_into_access_to_type_and_state = 3,
		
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
