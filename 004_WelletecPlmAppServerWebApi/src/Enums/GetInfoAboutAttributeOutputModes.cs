namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// Modes start at 1. Modes 3 and 4 are the overriding variants of mode 2, for types and for
	/// links between types.
	/// </summary>
	public enum GetInfoAboutAttributeOutputModes
	{
		// Информация об атрибутах с полной информацией
		Attribute_full_info = 1,
		
		// Атрибут с параметрами
		Attribute_measures = 2,
		
		// Атрибут с параметрами при переопределяемость свойств в типе
		Attribute_measures_when_override_attribute_in_type = 3,
		
		// Атрибут связи с параметрами при переопределяемости атрибутов связи в связи между типами
		Link_attribute_measures_when_override_link_attribute_in_link_between_types = 4
	}
}
