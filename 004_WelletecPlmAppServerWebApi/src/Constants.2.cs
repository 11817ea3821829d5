/*
 * Holds a single shared integer error code named for app server authentication.
 */
namespace Welletec.Plm.AppServer.WebApi
{
    public static class Constants
    {
        public const int APP_SERVER_AUTH_ERROR_CODE = 100300;
    }
}
