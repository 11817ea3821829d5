/*
 * Carries one document-code row of code, name and type, all nullable strings tagged by Column
 * attributes.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetDocCodesOutputDto
{
    [Column("_CODE")] 
    public string? Code { get; set; }

    [Column("_NAME")] 
    public string? Name { get; set; }

    [Column("_TYPE")] 
    public string? Type { get; set; }
}
