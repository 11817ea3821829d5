// Stands in for the report service's event hub: the SignalR hub at /notification that the app server's
// EventHandlerService (Service/Events) connects to. The app server invokes HandleEvent with a script request
// (ScriptInfo as JSON: ScriptId and Context); the stand-in runs no script: it answers the caller with
// NotifyAppServer(appServer, message), naming the script and database it was asked to run for.
// Settings (command line or environment): Port (default 8077).
using System.Text.Json;
using Microsoft.AspNetCore.SignalR;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseUrls($"http://localhost:{builder.Configuration.GetValue("Port", 8077)}");
builder.Services.AddSignalR();
var app = builder.Build();
app.MapHub<NotificationHub>("/notification");
app.Run();

public sealed class NotificationHub : Hub
{
   public Task HandleEvent(string scriptInfo)
   {
      using var json = JsonDocument.Parse(scriptInfo);
      var script = json.RootElement.GetProperty("ScriptId").GetInt32();
      var context = json.RootElement.GetProperty("Context");
      var database = context.TryGetProperty("Database", out var db) ? db.GetString() : null;
      var appServer = context.TryGetProperty("ServerAddress", out var address) ? address.GetString() : null;
      return Clients.Caller.SendAsync("NotifyAppServer", appServer, $"Script {script} received for database {database}");
   }
}
