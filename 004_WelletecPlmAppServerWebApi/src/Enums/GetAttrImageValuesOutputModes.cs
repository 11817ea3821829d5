/*
 * Selects whether image values come from object or link attributes.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums
{
	public enum GetAttrImageValuesOutputModes
	{
		ObjectAttributes = 0,
		LinkAttributes = 1
	}
}
