/*
 * Carries one row of name, product source and state source text, an int class id, a caption and a
 * node string, each property tagged by a Column attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetInfoAboutTypeMode9OutputDto
{
    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_PRODUCTSOURCE")]
    public string? ProductSource { get; set; }

    [Column("_STATESOURCE")]
    public string? StateSource { get; set; }

    [Column("_CLASS_ID")]
    public int ClassId { get; set; }

    [Column("_CAPTION")]
    public string? Caption { get; set; }

    [Column("_NODE")]
    public string? Node { get; set; }
}
