/*
 * Holds one file signature as raw bytes with its SignTypes kind and version number, each tagged
 * with a column name through Column.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;

public sealed class FileSignDto
{
    [Column("_SIGN")] public byte[] Body { get; set; }
    
    [Column("_SIGN_TYPE")] public SignTypes Type { get; set; }
    
    [Column("_SIGN_VERSION")] public int Version { get; set; }
}
