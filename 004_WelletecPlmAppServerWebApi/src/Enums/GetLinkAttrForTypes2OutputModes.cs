namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// Zero is All. Mode 3, for access-level relation attributes, is absent from
	/// GetLinkAttributes2OutputModes.
	/// </summary>
	public enum GetLinkAttrForTypes2OutputModes
	{
		// Все атрибуты
		All = 0,
		
		// Только обычные атрибуты
		RegularOnly = 1,
		
		// Только служебные атрибуты
		ServiceOnly = 2,
		
		// Только атрибуты отношения уровня доступа
		AccessLevelRelations = 3
	}
}
