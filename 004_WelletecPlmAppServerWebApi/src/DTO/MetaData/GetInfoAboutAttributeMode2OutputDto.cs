/*
 * Carries one measure row; its _DEFAULT column is an int here, while the attribute rows type
 * _DEFAULT as a nullable string.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetInfoAboutAttributeMode2OutputDto
{
    [Column("_ID")] 
    public int Id { get; set; }

    [Column("_ID_MEASURE")] 
    public string? IdMeasure { get; set; }

    [Column("_NAME")] 
    public string? Name { get; set; }

    [Column("_DEFAULT")] 
    public int Default { get; set; }
}
