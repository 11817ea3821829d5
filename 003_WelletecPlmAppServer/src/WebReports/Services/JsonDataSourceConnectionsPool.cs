using FastReport.Data.JsonConnection;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;

namespace Welletec.Plm.AppServer.WebReports.Services;

/// <summary>
/// Short-lived store of JSON connection builders keyed by random GUID. Entries live in process
/// memory only and are lost on restart.
/// </summary>
public sealed class JsonDataSourceConnectionsPool : IDisposable
{
    private readonly IMemoryCache _connections;

    public const string CacheServiceKey = "FastReport_JsonConnections";

    public JsonDataSourceConnectionsPool(
        [FromKeyedServices(CacheServiceKey)] IMemoryCache connections)
    {
        _connections = connections ?? throw new ArgumentNullException(nameof(connections));
    }

    /// <summary>
    /// Установка json-строки в временный список доступных подключений.
    /// </summary>
    /// <returns>Возвращает идентификатор созданной json-строки, которое необходимо передать для
    /// получение json-строки из временного списка доступных подключений.</returns>
    public Guid SetConnectionBuilder(JsonDataSourceConnectionStringBuilder builder)
    {
        var connectionId = Guid.NewGuid();
        // Absolute expiry 30 minutes after being set. Reads do not extend it.
        _connections.Set(connectionId, builder, TimeSpan.FromMinutes(30));
        
        return connectionId;
    }
    
    /// <summary>
    /// Получить json-строку из временного списка доступных подключений.
    /// </summary>
    /// <param name="key">Идентификатор json-строки полученный через <see cref="SetConnectionBuilder"/></param>
    /// <returns>Возвращает json-строку</returns>
    public JsonDataSourceConnectionStringBuilder? GetConnectionBuilder(Guid key)
    {
        // Returns null for an unknown or expired id.
        return _connections.Get<JsonDataSourceConnectionStringBuilder>(key);
    }

    public void Dispose()
    {
        _connections.Dispose();
    }
}
