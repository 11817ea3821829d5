using System;

namespace Welletec.Plm.AppServer.MainSystem
{
    /// <summary>
    /// Признаки проверки цифровой подписи.
    /// </summary>
    [Flags]
    public enum CheckSignOptions
    {
        /// <summary>
        /// Значение по умолчанию (не учитывается проверка сертификата и статуса).
        /// </summary>
        Default = 0,

        /// <summary>
        /// Сертификат подписи встраивается в ответ.
        /// </summary>
        ExportCert = 1,

        /// <summary>
        /// Производится проверка статуса request UntrustedRoot.
        /// </summary>
        CheckStatus = 2
    }
}
