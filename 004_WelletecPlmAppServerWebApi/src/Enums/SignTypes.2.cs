/*
 * Signature kinds; Strong is 0, so a default-initialized SignTypes value is Strong.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum SignTypes
    {
        Strong = 0,
        Simple = 1
    }
}
