/*
 * Row carrying a binary Sign as a byte array plus two ints, SignType and SignVersion, tagged with
 * their column names.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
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
}
