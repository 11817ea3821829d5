/*
 * Attribute value type codes; 4 is skipped, so the values are not contiguous.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums
{
	public enum AttributeTypes
	{
		String = 0,
		Integer = 1,
		RealNumber = 2,
		Date = 3,
		Text = 5,
		Image = 6,
		LinkToObjectVersion = 7,
		Binary = 8,
		Logical = 9
	}
}
