/*
 * Per-version spec info row with the same id, bytes and error-code layout as the link and main-id
 * variants. Only SpecInfo is included in JSON.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

using System.Text.Json.Serialization;
using Welletec.Plm.Common.Mapping; 

public class GetSpecInfoForVersionsOutputDto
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
