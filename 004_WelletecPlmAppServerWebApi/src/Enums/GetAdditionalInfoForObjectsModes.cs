namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// Zero returns both open and closed comments. Only 1 narrows the result to open ones.
	/// </summary>
	public enum GetAdditionalInfoForObjectsModes
	{
		// Возвращать информацию по открытым и закрытым комментариям
		ReturnOpenAndClosedComments = 0,
		
		// Возвращать информацию только по открытым комментариями
		ReturnOnlyOpenComments = 1
	}
}
