/*
 * Reads the same three signature columns as FileSignDto, but keeps the type and version as plain
 * ints instead of enums.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    public class GetFileSignsOutputDto
    {
        [Column("_SIGN")]
        public byte[] Sign { get; set; }
        [Column("_SIGN_TYPE")]
        public int SignType { get; set; }
        [Column("_SIGN_VERSION")]
        public int SignVersion { get; set; }
    }
}
