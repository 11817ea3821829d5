/*
 * Three configuration group kinds with implicit values: Consumer is 0, Production is 1 and
 * Acceptable is 2.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums;

public enum ObjectConfigurationGroupTypes
{
	Consumer,
	Production,
	Acceptable
}
