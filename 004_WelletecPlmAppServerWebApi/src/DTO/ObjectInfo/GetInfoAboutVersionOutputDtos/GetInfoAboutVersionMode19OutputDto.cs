/*
 * Two row shapes for the mode 19 result carry a signature: the raw _SIGN bytes plus its type and
 * version. The V3_ class reads the same columns but types them as SignTypes and
 * SignContentVersions instead of int.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos
{
    public class GetInfoAboutVersionMode19OutputDto
    {
        [Column("_SIGN")]
        public byte[] Sign { get; set; }
        [Column("_SIGN_TYPE")]
        public int SignType { get; set; }
        [Column("_SIGN_VERSION")]
        public int SignVersion { get; set; }
    }

    public class V3_GetInfoAboutVersionMode19OutputDto
    {
        [Column("_SIGN")]
        public byte[] Sign { get; set; }
        [Column("_SIGN_TYPE")]
        public SignTypes SignType { get; set; }
        [Column("_SIGN_VERSION")]
        public SignContentVersions SignVersion { get; set; }
    }
}
