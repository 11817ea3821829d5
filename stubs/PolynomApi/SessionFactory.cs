// Stand-in for the MDM client library's session factory (Welletec.Polynom.Api.SessionFactory), which is not
// served. It speaks no MDM protocol: a session is a TCP connection to the server the connection string names
// ("Server=host:port" or "Server=host;Port=port"), so an unreachable server fails as the library would. Its
// classifier of units is the local file polynom-units.json beside the program (stubs/PolynomApi/polynom-units.json), its
// catalogue of objects polynom-objects.json (Catalogue.cs).
using System.Data.Common;
using System.Text.Json;
using System.Net.Sockets;

namespace Welletec.Polynom.Api
{
   public static class SessionFactory
   {
      private static readonly TimeSpan ConnectTimeout = TimeSpan.FromSeconds(5);

      public static ISession Create(string connectionString, bool isWindowsAuthorization, string username, string password, bool reconnect)
      {
         return Connect(connectionString);
      }

      public static ISession Create(string accessToken, string connectionString, ClientType type = ClientType.Mdm)
      {
         if (string.IsNullOrEmpty(accessToken))
            throw new ArgumentException("An access token is required.", nameof(accessToken));
         return Connect(connectionString);
      }

      private static ISession Connect(string connectionString)
      {
         var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
         var server = builder.TryGetValue("Server", out var s) ? s?.ToString() : null;
         if (string.IsNullOrEmpty(server))
            throw new ArgumentException("The connection string names no server.", nameof(connectionString));
         var parts = server.Split(':');
         var port = parts.Length > 1 ? int.Parse(parts[1]) : Convert.ToInt32(builder.TryGetValue("Port", out var p) ? p : null);

         var client = new TcpClient();
         if (!client.ConnectAsync(parts[0], port).Wait(ConnectTimeout))
         {
            client.Dispose();
            throw new SocketException((int)SocketError.TimedOut);
         }
         return new TcpSession(client);
      }

      private static readonly Lazy<IReadOnlyList<Quantity>> Quantities = new(() =>
         JsonSerializer.Deserialize<Quantity[]>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "polynom-units.json")),
            new JsonSerializerOptions(JsonSerializerDefaults.Web)));

      private sealed class TcpSession : ISession
      {
         private readonly TcpClient _client;

         public TcpSession(TcpClient client) => _client = client;

         public bool IsValid()
         {
            var socket = _client.Client;
            return socket is { Connected: true } && !(socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0);
         }

         public IReadOnlyList<Quantity> GetQuantities() => Quantities.Value;

         public object Locate(string location) => Catalogue.Instance.Value.Locate(location);

         public T Get<T>(string absoluteCode) where T : class => Catalogue.Instance.Value.Get<T>(absoluteCode);

         public IReadOnlyList<IPropertyDefinition> GetPropertyDefinitions() => Catalogue.Instance.Value.PropertyDefinitions;

         public void Dispose() => _client.Dispose();
      }
   }
}
