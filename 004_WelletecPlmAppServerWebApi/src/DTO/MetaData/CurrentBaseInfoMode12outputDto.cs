/*
 * Carries one template row with its id, name and path, each property tagged by a Column attribute
 * holding the column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class CurrentBaseInfoMode12outputDto
{
    [Column("_ID_TEMPLATE")]
    public int IdTemplate { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_PATH")]
    public string? Path { get; set; }
}
