/*
 * Variant of the certificate-body request whose certificate arrives as an uploaded IFormFile
 * instead of a byte array.
 */
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    public sealed class SignFileStrongByCertificateFileDto
    {
        public IFormFile CertificateFile { get; set; }

        public string CertificatePassword { get; set; }

        public string SignRoleName { get; set; }
    }
}
