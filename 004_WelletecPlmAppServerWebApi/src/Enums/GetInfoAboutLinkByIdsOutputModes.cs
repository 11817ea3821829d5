namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// Same members and numbers as GetInfoAboutLinkOutputModes and the _V4 variant.
	/// </summary>
	public enum GetInfoAboutLinkByIdsOutputModes
	{
		// Общие сведения о связи между объектами
		Common_info_about_link_between_objects = 1,
		
		// Объекты, ассоциированные связью
		Objects_associated_link = 2
	}
}
