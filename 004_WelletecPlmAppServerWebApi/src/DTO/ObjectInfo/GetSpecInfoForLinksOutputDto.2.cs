/*
 * Holds spec info for one id. The raw _SPEC_INFO bytes are kept out of JSON, while the untagged
 * SpecInfo string appears there instead.
 */
using System.Text.Json.Serialization;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetSpecInfoForLinksOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_SPEC_INFO")]
        [JsonIgnore]
        public byte[] SpecInfoBytes { get; set; }

        public string SpecInfo { get; set; }

        [Column("_ERR_CODE")]
        public int ErrorCode { get; set; }
    }
}
