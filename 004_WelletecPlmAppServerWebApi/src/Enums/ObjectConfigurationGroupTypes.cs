/*
 * Configuration group kinds: consumer (0), production (1) and acceptable (2).
 */
namespace Welletec.Plm.AppServer.WebApi.Enums
{
	public enum ObjectConfigurationGroupTypes
	{
		Consumer = 0,
		Production = 1,
		Acceptable = 2
	}
}
