/*
 * One image value per id and attribute, plus its original image.
 */
using Welletec.Plm.Common.Mapping; 

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class V4_GetAttrImageValuesOutputDto
{
    [Column("_ID")] 
    public int Id { get; set; }
    
    [Column("_ATTRID")]
    public int AttributeId { get; set; }
    [Column("_ATTRNAME")]
    public string AttributeName { get; set; }
    /// <summary>
    /// A byte[] with no JsonIgnore, so System.Text.Json writes it as base64; for example, the bytes
    /// 1, 2, 3 become "AQID".
    /// </summary>
    [Column("_IMAGE")]
    public byte[] Value { get; set; }
    
    [Column("_ORIGINAL_IMAGE")]
    public byte[] OriginalValue { get; set; }
}
