/*
 * Business process attribute types; codes 0 to 3 match the first four AttributeTypes.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums
{
	public enum BusinessProcessAttributeTypes
	{
		String = 0,
		Integer = 1,
		RealNumber = 2,
		Date = 3
	}
}
