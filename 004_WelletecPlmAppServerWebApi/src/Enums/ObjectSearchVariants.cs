/*
 * Search match modes, coded in steps of two: 0, 2, 4 and 6.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums
{
	public enum ObjectSearchVariants
	{
		Contains = 0,
		StartWith = 2,
		FullCoincidence = 4,
		ByMask = 6
	}
}
