namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// There is no zero member, so default(AccessLevelsByStages) names no level.
	/// </summary>
	public enum AccessLevelsByStages
	{
		// ReSharper disable once InconsistentNaming
		Read = 1,
		
		// ReSharper disable once InconsistentNaming
		ReadAndWrite = 2,

		// ReSharper disable once InconsistentNaming
		FullAccess = 3
	}
}
