namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    /// <summary>
    /// Signing input with the certificate sent inline as bytes, which arrive base64-encoded in a
    /// JSON body. It carries the same three values as the form-file variant.
    /// </summary>
    public sealed class SignFileStrongByCertificateBodyDto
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
