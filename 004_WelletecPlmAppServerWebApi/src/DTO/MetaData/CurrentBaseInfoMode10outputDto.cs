/*
 * Carries one report row as plain auto-properties, each tagged by a Column attribute holding an
 * underscore-prefixed column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class CurrentBaseInfoMode10outputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_ID_REPORT")]
    public int IdReport { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_REP_NAME")]
    public string? RepName { get; set; }

    [Column("_PROC_MISS")]
    public int ProcMiss { get; set; }

    /// <summary>
    /// Held as an int rather than a bool, so an unset value reads 0.
    /// </summary>
    [Column("_DISABLED")]
    public int Disabled { get; set; }

    [Column("_PARAMS")]
    public string? Params { get; set; }

    [Column("_PROC_NAME")]
    public string? ProcName { get; set; }
}
