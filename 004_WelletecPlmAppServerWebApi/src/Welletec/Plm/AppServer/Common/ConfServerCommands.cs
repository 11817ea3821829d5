namespace Welletec.Plm.AppServer.Common
{
    /// <summary>
    /// Ответы команд сервера конфигурации.
    /// </summary>
    public static class ConfServerCommands
    {
        /// <summary>
        /// Команды Polynom.
        /// </summary>
        public static class PolynomCommands
        {
            /// <summary>
            /// Состояние Polynom: доступен или нет.
            /// </summary>
            public enum Status
            {
                Available,
                Unavailable
            }
        }
    }
}
