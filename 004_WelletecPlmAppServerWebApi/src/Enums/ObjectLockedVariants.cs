namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// Zero means free. Both nonzero values mean locked, by the current user or by another.
	/// </summary>
	public enum ObjectLockedVariants
	{
		// Объект свободен
		ObjectIsFree = 0,
		
		// Объект захвачен текущим пользователем
		LockedFromCurrentUser = 1,
		
		// Объект захвачен другим пользователем
		LockedFromOtherUser = 2
	}
}
