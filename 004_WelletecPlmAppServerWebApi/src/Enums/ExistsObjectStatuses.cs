namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// Reads as two bits, 1 for database and 2 for storage. For example, 1 + 2 = 3 is
	/// ObjectExistsEverywhere and 0 is missing from both.
	/// </summary>
	public enum ExistsObjectStatuses
	{
		// Объект отсутствует во всех константах
		ObjectIsMissingEverywhere = 0,
		
		// Объект существует только в БД
		ObjectExistsOnlyInDatabase = 1,
		
		// Объект существует только в Сховище
		ObjectExistsOnlyInCheckOut = 2,
		
		// Объект существует полностью
		ObjectExistsEverywhere = 3
	}
}
