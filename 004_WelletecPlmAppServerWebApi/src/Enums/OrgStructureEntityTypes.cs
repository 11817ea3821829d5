namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// The first three values match ObjectPrivilegesSubjectTypes. HeadUnit 3 exists only here.
	/// </summary>
	public enum OrgStructureEntityTypes
	{
		/// <summary>
		/// Пользователь
		/// </summary>
		User = 0,

		/// <summary>
		/// Должность
		/// </summary>
		Post = 1,

		/// <summary>
		/// Подразделение
		/// </summary>
		Unit = 2,
		
		/// <summary>
		/// Головное подразделение
		/// </summary>
		HeadUnit = 3
	}
}
