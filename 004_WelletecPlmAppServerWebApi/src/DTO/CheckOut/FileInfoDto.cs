/*
 * Per-file row tied to an object version and file id, reporting the local name, cached and new
 * flags, and an error text with its code; SaveFilesErrorOutputDto returns lists of these.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.CheckOut;

public class FileInfoDto
{
    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }
    
    [Column("_ID_FILE")]
    public int IdFile { get; set; }
    
    [Column("_NAME")]
    public string Name { get; set; }
    
    [Column("_LOCALNAME")]
    public string Localname { get; set; }
    
    [Column("_CACHED")]
    public bool Cached { get; set; }
    
    [Column("_NEW")]
    public bool New { get; set; }
    
    [Column("_ERROR")]
    public string Error { get; set; }
    
    [Column("_ERRORCODE")]
    public int ErrorCode { get; set; }
}
