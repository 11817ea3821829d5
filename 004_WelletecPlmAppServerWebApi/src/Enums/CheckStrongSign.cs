namespace Welletec.Plm.AppServer.WebApi.Enums
{
    /// <summary>
    /// Опции проверки усиленной подписи
    /// </summary>
    [System.Flags]
    public enum CheckStrongSignOptions
    {
        /// <summary>
        /// Без параметров
        /// </summary>
        Default = 0,
        /// <summary>
        /// Требуется извлечение сертификата подписанта из подписи
        /// </summary>
        ExportCert = 1,
        /// <summary>
        /// Требуется проверка статуса сертификата подписанта
        /// </summary>
        CheckStatus = 2
    }
    /// <summary>
    /// Флаги проверки отзыва сертификата (срабатывают при uiRevocationFlag = CERT_CHAIN_REVOCATION_CHECK_ONLINE):
    /// CERT_CHAIN_REVOCATION_CHECK_END_CERT = проверяется отзыв сертификата подписанта
    /// CERT_CHAIN_REVOCATION_CHECK_CHAIN = на отзыв проверяется вся цепочка сертификатов подписанта
    /// CERT_CHAIN_REVOCATION_CHECK_CHAIN_EXCLUDE_ROOT = на отзыв проверяется цепочка сертификатов подписанта кроме корневого сертификата
    /// </summary>
    public enum CheckStrongSignRevocationFlags
    {
        /// <summary>
        /// Проверяется отзыв сертификата подписчика
        /// </summary>
        EndCertificateOnly = 0, // CERT_CHAIN_REVOCATION_CHECK_END_CERT
        /// <summary>
        /// Проверяется отзыв цепочки сертификатов подписанта
        /// </summary>
        EntireChain = 1, // CERT_CHAIN_REVOCATION_CHECK_CHAIN
        /// <summary>
        /// На отзыв проверяется все серитифкаты подписчика кроме корневого сертификата
        /// </summary>
        ExcludeRoot = 2 // CERT_CHAIN_REVOCATION_CHECK_CHAIN_EXCLUDE_ROOT
    }
    /// <summary>
    /// Режим проверки отзыва сертификата:
    /// CERT_CHAIN_REVOCATION_CHECK_OFFLINE = проверка отзыва не производится
    /// CERT_CHAIN_REVOCATION_CHECK_ONLINE = проверка отзыва производится
    /// </summary>
    public enum CheckStrongSignRevocationModes
    {
        /// <summary>
        /// Проверка отзыва не производится
        /// </summary>
        NoCheck = 0, // CERT_CHAIN_REVOCATION_CHECK_OFFLINE
        /// <summary>
        /// Происходит проверка отзыва серитификата
        /// </summary>
        Online = 1, // CERT_CHAIN_REVOCATION_CHECK_ONLINE
        /// <summary>
        /// Происходит проверка отзыва серитификата только по кэшированным данным списка отзыва
        /// </summary>
        Offline = 2 // CERT_CHAIN_REVOCATION_CHECK_CACHE_ONLY
    }
    /// <summary>
    /// Флаги проверки корректности сертификата подписанта:
    /// CERT_CHAIN_POLICY_IGNORE_NOT_TIME_VALID_FLAG - игнорировать срок действия сертификата
    /// CERT_CHAIN_POLICY_IGNORE_CTL_NOT_TIME_VALID_FLAG - игнорировать срок действия списка доверенных сертификатов
    /// CERT_CHAIN_POLICY_IGNORE_NOT_TIME_NESTED_FLAG - игнорировать вложенность срока сертификата
    /// CERT_CHAIN_POLICY_IGNORE_INVALID_BASIC_CONSTRAINTS_FLAG - игнорировать предполагаемое использование сертификата
    /// CERT_CHAIN_POLICY_ALLOW_UNKNOWN_CA_FLAG - разрешить неизвестный корневой сертификат
    /// CERT_CHAIN_POLICY_IGNORE_WRONG_USAGE_FLAG - игнорировать неправильное использование сертификата
    /// CERT_CHAIN_POLICY_IGNORE_INVALID_NAME_FLAG - игнорировать неверное имя выпущенного сертификата
    /// CERT_CHAIN_POLICY_IGNORE_INVALID_POLICY_FLAG - игнорировать неправильное использование расширенного ключа сертификата
    /// CERT_CHAIN_POLICY_IGNORE_END_REV_UNKNOWN_FLAG - игнорировать невозможность проверки отозванного сертификата
    /// CERT_CHAIN_POLICY_IGNORE_CTL_SIGNER_REV_UNKNOWN_FLAG - игнорировать невозможность проверки отозванной ЦС
    /// CERT_CHAIN_POLICY_IGNORE_CA_REV_UNKNOWN_FLAG - игнорировать неправильное использование сертификата
    /// CERT_CHAIN_POLICY_IGNORE_ROOT_REV_UNKNOWN_FLAG - игнорировать невозможность проверки отозванного кригинального ЦС
    /// CERT_CHAIN_POLICY_ALL_FLAGS - сочетание всех флагов
    /// </summary>
    [System.Flags]
    public enum CheckStrongSignVerificationFlags
    {
        /// <summary>
        /// Нет флага
        /// </summary>
        NoFlag = 0,
        /// <summary>
        /// Игнорировать срок действия сертификата
        /// </summary>
        IgnoreNotTimeValid = 1,
        /// <summary>
        /// Игнорировать срок действия списка доверенных сертификатов
        /// </summary>
        IgnoreCtlNotTimeValid = 2,
        /// <summary>
        /// Игнорировать вложенность срока сертификата
        /// </summary>
        IgnoreNotTimeNested = 4,
        /// <summary>
        /// Игнорировать предполагаемое использование сертификата
        /// </summary>
        IgnoreInvalidBasicConstraints = 8,
        /// <summary>
        /// Разрешить неизвестный корневой сертификат
        /// </summary>
        AllowUnknownCertificateAuthority = 16,
        /// <summary>
        /// Игнорировать неправильное использование сертификата
        /// </summary>
        IgnoreWrongUsage = 32,
        /// <summary>
        /// Игнорировать неверное имя выпущенного сертификата
        /// </summary>
        IgnoreInvalidName = 64,
        /// <summary>
        /// Игнорировать неправильное использование расширенного ключа сертификата
        /// </summary>
        IgnoreInvalidPolicy = 128,
        /// <summary>
        /// Игнорировать невозможность проверки отозванного сертификата
        /// </summary>
        IgnoreEndRevocationUnknown = 256,
        /// <summary>
        /// Игнорировать невозможность проверки отозванной ЦС
        /// </summary>
        IgnoreCtlSignerRevocationUnknown = 512,
        /// <summary>
        /// Игнорировать неправильное использование сертификата
        /// </summary>
        IgnoreCertificateAuthorityRevocationUnknown = 1024,
        /// <summary>
        /// Игнорировать невозможность проверки отозванного кригинального ЦС
        /// </summary>
        IgnoreRootRevocationUnknown = 2048,
        /// <summary>
        /// Использование всех возможных флагов для проверки
        /// </summary>
        AllFlags = 4095
    }
}
