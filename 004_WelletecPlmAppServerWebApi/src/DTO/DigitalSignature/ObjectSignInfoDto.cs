/*
 * Row giving an object's signature type and content version as enums. VersionId is filled from the
 * _ID_OBJECT column.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    public sealed class ObjectSignInfoDto
    {
        [Column("_ID_OBJECT")]
        public int VersionId { get; set; }

        [Column("_SIGN_TYPE")]
        public SignTypes SignType { get; set; }

        [Column("_SIGN_VERSION")]
        public SignContentVersions SignVersion { get; set; }
    }
}
