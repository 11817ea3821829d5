namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// There is no member 0, so an unset value selects neither mode.
	/// </summary>
	public enum GetInfoAboutTemplateOutputModes
	{
		/// <summary>
		/// Информация о шаблоне без содержимого
		/// </summary>
		Reports = 1,
		
		/// <summary>
		/// Информация о шаблоне с содержимым
		/// </summary>
		Content = 2
	}
}
