/*
 * Signature row read through Column attributes: the signature bytes, plus its type and content
 * version typed as the SignTypes and SignContentVersions enums.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    public sealed class FileSignDto
    {
        [Column("_SIGN")]
        public byte[] Body { get; set; }

        [Column("_SIGN_TYPE")]
        public SignTypes SignType { get; set; }

        [Column("_SIGN_VERSION")]
        public SignContentVersions SignContentVersion { get; set; }
    }
}
