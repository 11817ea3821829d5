/*
 * Signature content versions numbered from zero, so each value is one less than its ordinal name.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum SignContentVersions
    {
        FirstVersion = 0, 
        SecondVersion = 1,
        ThirdVersion = 2
    }
}
