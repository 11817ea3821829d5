using Welletec.Plm.AppServer.Common;
using Welletec.Plm.Common;
using Microsoft.Extensions.Logging;

namespace AppServer.Configuration;

/// <summary>
/// LoodsmanCommon.ini from the COD service. Its section [Databases] lists the databases, one a line:
/// <c>NAME=PostgreSql,host:port</c> or <c>NAME=MsSql,server</c>.
/// </summary>
public sealed class LoodsmanCommonConfiguration : CodIniConfiguration
{
    public const string FILE_NAME = "LoodsmanCommon.ini";

    public LoodsmanCommonConfiguration(ICodFileManager codFileManager, ILogger<LoodsmanCommonConfiguration> logger)
        : base(codFileManager, FILE_NAME, logger)
    {
    }

    /// <summary>
    /// The databases in file order; none while the file could not be had.
    /// </summary>
    public IEnumerable<DbConnectionInfo> GetDbList()
    {
        return Ini?.GetSection("Databases").GetChildren().Select(x => ToConnectionInfo(x.Key, x.Value)).ToList()
               ?? [];
    }

    /// <summary>
    /// The Global Script Service address from section [GlobalScriptService], key Url; null when absent.
    /// </summary>
    public string? GetGlobalScriptServiceUrl() => Ini?["GlobalScriptService:Url"];

    /// <summary>
    /// The folder of the document templates from section [Paths], key TemplatePath; null when absent.
    /// </summary>
    public string? GetTemplatePath() => Ini?["Paths:TemplatePath"];

    private static DbConnectionInfo ToConnectionInfo(string databaseName, string value)
    {
        var parts = value.Split(',', 2, StringSplitOptions.TrimEntries);
        if (parts.Length != 2 || !Enum.TryParse<DbServerType>(parts[0], true, out var dbType))
            throw new FormatException($"{FILE_NAME}: база {databaseName} должна быть задана как 'PostgreSql,host:port' или 'MsSql,server'");

        if (dbType != DbServerType.PostgreSql)
            return new SqlConnectionInfo(parts[1], databaseName);

        var colon = parts[1].LastIndexOf(':');
        return colon < 0
            ? new PostgreSqlConnectionInfo(parts[1], 5432, databaseName)
            : new PostgreSqlConnectionInfo(parts[1][..colon], int.Parse(parts[1][(colon + 1)..]), databaseName);
    }
}
