/*
 * Result row for one type id and key attribute pair, which returns both columns alongside the spec
 * info and an error code.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

using System.Text.Json.Serialization;
using Welletec.Plm.Common.Mapping; 

public class GetSpecInfoForMainByTypeIdAndKeyAttrOutputDto
{
    /// <summary>
    /// Excluded from JSON output; SpecInfo, which carries no column tag, is the member that JSON
    /// output includes.
    /// </summary>
    [Column("_SPEC_INFO")]
    [JsonIgnore]
    public byte[] SpecInfoBytes { get; set; }
    
    public string SpecInfo { get; set; }
    
    [Column("_ERR_CODE")]
    public int ErrorCode { get; set; }
    
    [Column("_ID_TYPE")]
    public int TypeId { get; set; }
    
    [Column("_KEY_ATTR")]
    public string KeyAttribute { get; set; }
}
