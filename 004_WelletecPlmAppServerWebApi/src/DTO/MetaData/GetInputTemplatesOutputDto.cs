/*
 * Holds one input template row: an integer id with name, description and mask strings, each taken
 * from the column named in its attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetInputTemplatesOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_DESCRIPTION")]
    public string? Description { get; set; }

    [Column("_MASK")]
    public string? Mask { get; set; }
}
