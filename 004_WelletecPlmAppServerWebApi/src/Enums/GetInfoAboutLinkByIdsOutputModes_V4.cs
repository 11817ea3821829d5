namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// Identical to GetInfoAboutLinkByIdsOutputModes, where 1 and 2 mean the same.
	/// </summary>
	public enum GetInfoAboutLinkByIdsOutputModes_V4
	{
		// Общие сведения о связи между объектами
		Common_info_about_link_between_objects = 1,
		
		// Объекты, ассоциированные связью
		Objects_associated_link = 2
	}
}
