/*
 * Carries one attribute-template row of mask and description text and an int _IS_ACTIVE column,
 * each property tagged by a Column attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetAttrTemplatesOutputDto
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
}
