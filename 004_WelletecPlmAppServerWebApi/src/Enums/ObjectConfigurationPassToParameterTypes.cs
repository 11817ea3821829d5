namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// Zero is ChangeVariant, so an unset value reads as ChangeVariant.
	/// </summary>
	public enum ObjectConfigurationPassToParameterTypes
	{
		// Смена варианта
		ChangeVariant = 0,
		
		// Смена группы
		ChangeGroup = 1
	}
}
