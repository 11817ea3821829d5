/*
 * Holds one measure row for a link; unlike most ids in these rows, IdMeasure is a string, while
 * Default is an integer.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetMeasureListForLinkOutputDto
{
    [Column("_ID_MEASURE")]
    public string? IdMeasure { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_DEFAULT")]
    public int Default { get; set; }
}
