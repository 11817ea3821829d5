namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// Values 0 to 2 mean the same as in GetLinkAttrForTypes2OutputModes, which also has mode 3.
	/// </summary>
	public enum GetLinkAttributes2OutputModes
	{
		/// <summary>
		/// Все атрибуты
		/// </summary>
		AllAttributes = 0,
		
		/// <summary>
		/// Только обычные атрибуты
		/// </summary>
		RegularAttributes = 1,
		
		/// <summary>
		/// Только служебные атрибуты
		/// </summary>
		SystemAttributes = 2
	}
}
