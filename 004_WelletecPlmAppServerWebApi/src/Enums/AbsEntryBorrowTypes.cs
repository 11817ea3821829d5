namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// Тип содержимого файла.
	/// </summary>
	public enum AbsEntryBorrowTypes
	{
		/// <summary>
		/// Содержимое позаимствовано.
		/// </summary>
		Borrowed = 0,
		
		/// <summary>
		/// Собственное содержимое (первичное).
		/// </summary>
		Primary = 1
	}
}
