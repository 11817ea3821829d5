/*
 * Database setting value types (codes 0, 1 and 5) and setting groups.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums
{
	public enum DatabaseSettingTypes
	{
		String = 0,
		Integer = 1,
		Boolean = 5
	}

	public enum DatabaseSettingsGroups
	{
		Common = 0,
		DigitalSignature = 1
	}
}
