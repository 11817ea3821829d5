/*
 * Carries one parameter row: a name and a value as nullable strings plus an int type, each tagged
 * by a Column attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class CurrentBaseInfoMode1outputDto
{
    [Column("_PARAMNAME")]
    public string? ParamName { get; set; }

    [Column("_PARAMVALUE")]
    public string? ParamValue { get; set; }

    [Column("_PARAMTYPE")]
    public int ParamType { get; set; }
}
