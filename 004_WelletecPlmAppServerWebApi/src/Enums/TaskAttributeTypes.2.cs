/*
 * Task attribute kinds whose four values match the first four values of AttributeTypes.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums;

public enum TaskAttributeTypes
{
    String = 0,
    Integer = 1,
    RealNumber = 2,
    Date = 3
}
