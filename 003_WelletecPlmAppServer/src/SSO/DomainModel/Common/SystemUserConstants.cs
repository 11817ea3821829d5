namespace Welletec.Plm.AppServer.SSO.DomainModel.Common
{
    /// <summary>
    /// Const strings are copied into referencing assemblies at compile time, so changing a value
    /// needs those assemblies rebuilt.
    /// </summary>
    public static class SystemUserConstants
    {
        /// <summary>
        /// Логин для пользователя СБД
        /// </summary>
        public const string SuprOwner = "SUPR_OWNER";

        /// <summary>
        /// Пользователь "Администратор"
        /// </summary>
        public const string Administrator = "Администратор";

        /// <summary>
        /// Пользователь "Администратор системы аутентификации"
        /// </summary>
        public const string SSOAdministrator = "Администратор системы аутентификации";
    }
}
