using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    /// <summary>
    /// Signing input with the certificate uploaded as a form file, so it binds from multipart form
    /// data rather than a JSON body. The password travels alongside it in the same request.
    /// </summary>
    public sealed class SignFileStrongByCertificateFileDto
    {
        /// <summary>
        /// Файл сертификата
        /// </summary>
        public IFormFile CertificateFile{ get; set; }

        /// <summary>
        /// Пароль сертификата
        /// </summary>
        public string CertificatePassword { get; set; }

        /// <summary>
        /// ФИО для подписи из таблицы ssystemperson 
        /// </summary>
        public string SignRoleName { get; set; }
        
    }
}
