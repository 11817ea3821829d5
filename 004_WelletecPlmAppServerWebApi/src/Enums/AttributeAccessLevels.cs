namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// There is no zero member. Unlike AccessLevels, there is no None.
	/// </summary>
	public enum AttributeAccessLevels
	{
		// ReSharper disable once InconsistentNaming
		ReadOnly = 1,
		
		// ReSharper disable once InconsistentNaming
		ReadWrite = 2,
		
		// ReSharper disable once InconsistentNaming
		FullAccess = 3
	}
}
