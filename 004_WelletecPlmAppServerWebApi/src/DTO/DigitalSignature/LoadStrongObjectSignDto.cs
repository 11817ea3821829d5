/*
 * Strong object signature payload with the same version and body as the file form, plus a
 * SkipByMarker flag.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    public sealed class LoadStrongObjectSignDto
    {
        public SignContentVersions SignVersion { get; set; }

        public byte[] SignBody { get; set; }

        public bool SkipByMarker { get; set; }
    }
}
