/*
 * Names of built-in system accounts: SUPR_OWNER, the administrator and the authentication system
 * administrator, in Russian.
 */
namespace Welletec.Plm.AppServer.SSO.DomainModel.Common
{
    public static class SystemUserConstants
    {
        public const string SuprOwner = "SUPR_OWNER";

        public const string Administrator = "Администратор";

        public const string SSOAdministrator = "Администратор системы аутентификации";
    }
}
