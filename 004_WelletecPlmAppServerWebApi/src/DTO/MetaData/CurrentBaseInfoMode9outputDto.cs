/*
 * Carries one row of an id, a name, an int type, an inverse name, optional icon bytes and an int
 * order, each tagged by a Column attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class CurrentBaseInfoMode9outputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_TYPE")]
    public int Type { get; set; }

    [Column("_INVERSENAME")]
    public string? InverseName { get; set; }

    [Column("_ICON")]
    public byte[]? Icon { get; set; }

    [Column("_ORDER")]
    public int Order { get; set; }
}
