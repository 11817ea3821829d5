using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.MainSystem
{
    /// <summary>
    /// Строгая проверка подписи
    /// </summary>
    public class StrongSign
    {
        /// <summary>
        /// Подпись действительна
        /// </summary>
        public bool IsValid { get; set; }
        /// <summary>
        /// Текст сообщения об ошибке
        /// </summary>
        public string ValidMessage { get; set; }
        /// <summary>
        /// Массив информации о подписскиъ
        /// </summary>
        public SignInfo[] SignersInfo { get; set; }
    }

    /// <summary>
    /// информация о подписи
    /// </summary>
    public class SignInfo
    {
        /// <summary>
        /// Тип подписи
        /// </summary>
        public SignType SignType { get; set; }
        /// <summary>
        /// версия подписи
        /// </summary>
        public SignVersion SignVersion { get; set; }
        /// <summary>
        /// Действительная
        /// </summary>
        public bool IsValid { get; set; }
        /// <summary>
        /// Имя пользователя
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// Полное имя пользователя
        /// </summary>
        public string UserFullName { get; set; }
        /// <summary>
        /// Роль подписавшего
        /// </summary>
        public string SignRole { get; set; }
        /// <summary>
        /// Дата и время подписи
        /// </summary>
        public DateTime SignDateTime { get; set; }
        /// <summary>
        /// Имя издателя сертификата
        /// </summary>
        public string IssuerName { get; set; }
        /// <summary>
        /// Время окончания действия сертификата
        /// </summary>
        public DateTime? ValidTo { get; set; }
        /// <summary>
        /// Серийный номер
        /// </summary>
        public string SerialNumber { get; set; }
        /// <summary>
        /// Статус проверки цепочки
        /// </summary>
        public int ChainStatus { get; set; }
        /// <summary>
        /// Сертификат в формате DER
        /// </summary>
        public byte[] Certificate { get; set; }

    }

    /// <summary>
    /// параметры для проверки подписи
    /// </summary>
    public class StrongSignOptions
    {
        /// <summary>
        /// параметры для проверки подписи
        /// </summary>
        public StrongSignOptions(CheckSignOptions options, int revocationMode, int revocationFlag, int verificationFlags)
        {
            // ExportCert and CheckChainStatus are each read from their own bit of options, so any
            // mix of the two can be set; a value with neither bit leaves both false.
            ExportCert = options.HasFlag(CheckSignOptions.ExportCert);
            // HasFlag tests that every bit of the CheckStatus value is present in options, so if
            // that member ever combined several bits, all of them would be needed here.
            CheckChainStatus = options.HasFlag(CheckSignOptions.CheckStatus);
            // The three int values are stored as given with no range check, so callers must pass
            // numbers the revocation and verification checks accept.
            RevocationMode = revocationMode;
            // RevocationFlag is kept apart from RevocationMode, so the mode and the flag can be
            // set independently of each other.
            RevocationFlag = revocationFlag;
            // VerificationFlags is stored as one int, so several flags must already be combined by
            // the caller before the constructor is called.
            VerificationFlags = verificationFlags;
        }
        /// <summary>
        /// Выгрузить сертификат в DER формате
        /// </summary>
        public bool ExportCert { get; private set; }
        /// <summary>
        /// Проверить статус цепочки
        /// </summary>
        public bool CheckChainStatus { get; private set; }
        /// <summary>
        /// Режим проверки cadescom.CAPICOM_CERTIFICATE_REVOCATION_TYPE 
        /// </summary>
        public int RevocationMode { get; private set; }
        /// <summary>
        /// Флаг проверки
        /// </summary>
        public int RevocationFlag { get; private set; }
        /// <summary>
        /// Взаимозаменяемые флаги cadescom.CAPICOM_CERT_INFO_TYPE 
        /// </summary>
        public int VerificationFlags { get; private set; }
    }

    /// <summary>
    /// Настройки ЭП
    /// </summary>
    public class DigitalSignatureSettings
    {
        /// <summary>
        /// Имя параметра
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column("_PARAMNAME")]
        public string SettingName { get; set; }
        /// <summary>
        /// Значение параметра
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column("_PARAMVALUE")]
        public string SettingValue { get; set; }
    }
}
