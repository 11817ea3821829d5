/*
 * Strong file signing request carrying certificate bytes, their password and the sign role.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    public sealed class SignFileStrongByCertificateBodyDto
    {
        public byte[] CertificateBody { get; set; }

        public string CertificatePassword { get; set; }

        public string SignRoleName { get; set; }
    }
}
