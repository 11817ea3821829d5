/*
 * Holds one type-attribute template row; its columns and property types match
 * GetKeyAttrTemplatesOutputDto, with IsActive and Inherited held as integers.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetTypeAttrTemplatesOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_MASK")]
    public string? Mask { get; set; }

    [Column("_DESCRIPTION")]
    public string? Description { get; set; }

    [Column("_IS_ACTIVE")]
    public int IsActive { get; set; }

    [Column("_INHERITED")]
    public int Inherited { get; set; }
}
