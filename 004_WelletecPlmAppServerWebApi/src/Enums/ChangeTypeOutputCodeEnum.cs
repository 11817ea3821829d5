namespace Welletec.Plm.AppServer.WebApi.Enums
{
	public enum ChangeTypeOutputCodeEnum
	{
		/// <summary>
		/// Member docs below refer to other changes by these numbers, for example code 2
		/// ConnectionDelete and code 16 AbsoluteConnectionDelete. Renumbering breaks those
		/// references.
		/// </summary>
		ChangeNumberVersion = 0,
		ObjectAttributeDelete = 1,
		ConnectionDelete = 2,
		QuantityLost = 3,
		ConnectionAttributeDelete = 4,
		PermissionChange = 5,
		PermissionDelete = 6,
		FilesDelete = 7,
		CurrentObjectStateChange = 8,
		NewObjectStateChange = 9,
		OccurenceRemove = 10,
		StructureDelete = 11,
		VersionApplicabilityDelete = 12,

		/// <summary>
		/// Дано только в порталах 4.0 и ниже, в порталах 4.1 и выше параметр 'количество в узле' считается переопределяемым значением свойства 'количество',
		/// соответственно, заменяется изменение кода 10 'Удаление состава' на код 31.
		/// </summary>
		OccurenceQuantityLost = 13,

		/// <summary>
		/// примененное к узлу состава изменение кода 2 'Нарушение соединения объекта'
		/// </summary>
		ApplicabilityConnectionDelete = 14,

		/// <summary>
		/// изменение кода 15 применено к особенному (переопределенному для узла состава) свойству
		/// </summary>
		OccurenceAttributeDelete = 15,

		/// <summary>
		/// изменение кода 2 применено к связи
		/// </summary>
		AbsoluteConnectionDelete = 16,

		/// <summary>
		/// изменение кода 4 применено к атрибуту связи
		/// </summary>
		AbsoluteConnectionAttributeDelete = 17,

		/// <summary>
		/// изменение кода 16 применено к примененному свойству
		/// </summary>
		AbsoluteConnectionApplicabilityDelete = 18,

		/// <summary>
		/// примененное к узлу состава изменение кода 16 'Разрушение связи уникального элемента'
		/// </summary>
		OccurenceConnectionDelete = 19,

		/// <summary>
		/// примененное к узлу состава изменение кода 4 'Удаление атрибута связи иерархического отношения'
		/// </summary>
		OccurenceConnectionAttributeDelete = 20,
		ConfigurationObjectSpecialDataDelete = 21
	}
}
