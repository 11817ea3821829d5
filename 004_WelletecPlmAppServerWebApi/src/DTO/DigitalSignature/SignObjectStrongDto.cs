/*
 * Strong object signing request carrying a prepared signature body and a sign role.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    public sealed class SignObjectStrongDto
    {
        public byte[] SignBody { get; set; }

        public string SignRoleName { get; set; }
    }
}
