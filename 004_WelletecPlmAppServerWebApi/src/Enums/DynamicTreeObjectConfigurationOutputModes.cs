namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// Zero is Ignore, so an unset value selects Ignore.
	/// </summary>
	public enum DynamicTreeObjectConfigurationOutputModes
	{
		// Игнорировать
		Ignore = 0,
		
		// Учитывать
		Conside = 1,
		
		// Учитывать только текущую сессию
		ConsideFromCurrentSession = 2
	}
}
