namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// Numbering starts at 1, so zero names no mode.
	/// </summary>
	public enum GetInfoAboutLinkOutputModes
	{
		// Общие сведения о связи между объектами
		Common_info_about_link_between_objects = 1,
		
		// Объекты, ассоциированные связью
		Objects_associated_link = 2
	}
}
