/*
 * Carries a single nullable string from the _USERSET column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class CurrentBaseInfoMode3outputDto
{
    [Column("_USERSET")]
    public string? UserSet { get; set; }
}
