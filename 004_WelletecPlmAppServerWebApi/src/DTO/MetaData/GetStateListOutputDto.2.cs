/*
 * Holds one state row: an integer id, a name, and a nullable icon kept as raw bytes.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetStateListOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_ICON")]
    public byte[]? Icon { get; set; }
}
