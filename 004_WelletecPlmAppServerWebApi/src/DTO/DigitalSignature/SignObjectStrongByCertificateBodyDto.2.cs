namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    /// <summary>
    /// Object-signing input with the certificate sent inline as bytes, which arrive base64 in JSON.
    /// Its shape matches the file-signing body variant.
    /// </summary>
    public sealed class SignObjectStrongByCertificateBodyDto
    {
        /// <summary>
        /// Файл сертификата
        /// </summary>
        public byte[] CertificateBody{ get; set; }

        /// <summary>
        /// Пароль сертификата
        /// </summary>
        public string CertificatePassword { get; set; }

        /// <summary>
        /// Имя роли
        /// </summary>
        public string SignRoleName { get; set; }
        
    }
}
