// Stands in for the notification server's transport API at TRANSPORT_API_URL. POST api/messages/send-formal-message
// takes a JSON array of formal messages (XML strings) and keeps them; GET api/messages lists what it was sent, so a
// delivery can be looked at. Nothing is forwarded to anyone.
// Settings (command line or environment): Port (default 8095).
using System.Collections.Concurrent;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseUrls($"http://localhost:{builder.Configuration.GetValue("Port", 8095)}");
var app = builder.Build();
var received = new ConcurrentQueue<string>();

app.MapPost("/api/messages/send-formal-message", (string[] messages) =>
{
   if (messages is not { Length: > 0 })
      return Results.BadRequest("A JSON array of messages is expected");
   foreach (var message in messages)
      received.Enqueue(message);
   return Results.Ok();
});
app.MapGet("/api/messages", () => received.ToArray());

app.Run();
