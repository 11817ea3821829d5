/*
 * Payload for a strong file signature: content version and body only, with no signer list.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    public sealed class LoadStrongFileSignDto
    {
        public SignContentVersions SignVersion { get; set; }

        public byte[] SignBody { get; set; }
    }
}
