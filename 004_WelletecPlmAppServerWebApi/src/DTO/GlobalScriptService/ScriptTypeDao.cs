/*
 * Flat storage record of a script type, filled by ScriptTypeDto.ConvertToDao, with the nested run
 * config and encoding spread into plain columns and enums held as integers.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;

public sealed class ScriptTypeDao
{
    [Column]
    public int Id { get; set; }

    [Column]
    public string? Name { get; set; }

    [Column]
    public string? Description { get; set; }

    [Column]
    public string? Extension { get; set; }

    [Column]
    public string? ExecuteCommand { get; set; }

    [Column]
    public string? ExecuteArguments { get; set; }

    /// <summary>
    /// Holds the pre-build command list as compact camelCase JSON text.
    /// </summary>
    [Column]
    public string? PreBuildCommands { get; set; }

    [Column]
    public int ScriptBuildType { get; set; }

    [Column]
    public bool IsInjectiveLib { get; set; }

    [Column]
    public int ScriptEncodingId { get; set; }

    [Column]
    public string? ScriptEncodingName { get; set; }

    /// <summary>
    /// Holds a single work area as its integer enum value.
    /// </summary>
    [Column]
    public int ScriptWorkArea { get; set; }
}
