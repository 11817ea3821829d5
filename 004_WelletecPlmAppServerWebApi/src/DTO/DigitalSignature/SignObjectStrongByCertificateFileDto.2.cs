using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    /// <summary>
    /// Object-signing input with the certificate uploaded as a multipart form file. It binds from
    /// form data, not a JSON body; the password travels in the same request.
    /// </summary>
    public sealed class SignObjectStrongByCertificateFileDto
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
