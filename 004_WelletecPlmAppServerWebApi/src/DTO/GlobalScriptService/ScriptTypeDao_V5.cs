/*
 * Storage record of a script type filled by ScriptTypeDto_V5.ConvertToDao_V5; it has the fields of
 * ScriptTypeDao plus IsVisual, and several work areas in place of one.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;

public sealed class ScriptTypeDao_V5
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
    /// Holds the pre-build commands as compact camelCase JSON text.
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

    [Column]
    public bool IsVisual { get; set; }

    /// <summary>
    /// Holds the work areas as comma-separated integer enum values, so areas with values 1 and 3
    /// are stored as "1,3".
    /// </summary>
    [Column]
    public string? ScriptWorkAreas { get; set; }
}
