/*
 * Holds one link-type row with id, name, integer type, inverse name, a nullable icon kept as raw
 * bytes, and an integer order.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetLinkListOutputDto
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
