// Stand-in for the 라씨 relay server (sign-in and signal service) that CybeRex talks to.
//   dotnet TalvafenServer.dll [--urls http://127.0.0.1:18181] [--data <data file>]
// STOMP 1.2 over the WebSocket at /stomp; POST /signals issues signals (see RelayService).
// The data file (default talvafen-data.json beside the binary) is made from seed.json on the
// first run and saved after each change.
using System.Text.Json;
using TalvafenServer;

WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"]))
{
    builder.WebHost.UseUrls("http://127.0.0.1:18181");
}
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
builder.Services.Configure<HostOptions>(o => o.ShutdownTimeout = TimeSpan.FromSeconds(3));

string dataPath = builder.Configuration["data"];
if (string.IsNullOrEmpty(dataPath))
{
    dataPath = Path.Combine(AppContext.BaseDirectory, "talvafen-data.json");
}
RelayStore store = RelayStore.Open(dataPath, Path.Combine(AppContext.BaseDirectory, "seed.json"));
RelayService relay = new RelayService(store);
StompHub hub = new StompHub();

WebApplication app = builder.Build();
app.Logger.LogInformation("Data file: {Path}", store.DataPath);
app.UseWebSockets();

app.Map("/stomp", async (HttpContext context) =>
{
    if (!context.WebSockets.IsWebSocketRequest)
    {
        context.Response.StatusCode = StatusCodes.Status400BadRequest;
        await context.Response.WriteAsync("STOMP over WebSocket only");
        return;
    }
    string protocol = context.WebSockets.WebSocketRequestedProtocols
        .FirstOrDefault(p => p == "v12.stomp" || p == "v11.stomp" || p == "v10.stomp");
    using (System.Net.WebSockets.WebSocket socket = await context.WebSockets.AcceptWebSocketAsync(protocol))
    {
        StompSession session = new StompSession(socket, relay, hub, app.Logger);
        await session.RunAsync(app.Lifetime.ApplicationStopping);
    }
});

app.MapPost("/signals", async (HttpContext context) =>
{
    List<Signal> stored;
    try
    {
        using (JsonDocument document = await JsonDocument.ParseAsync(context.Request.Body))
        {
            stored = relay.IssueSignals(document.RootElement);
        }
    }
    catch (Exception ex) when (ex is JsonException || ex is ArgumentException)
    {
        return Results.BadRequest(new { error = ex.Message });
    }

    foreach (IGrouping<string, Signal> group in stored.GroupBy(s => s.ProdCode))
    {
        TalvafenMessage push = RelayService.SignalPush(group.ToList());
        int sent = await hub.PublishAsync("/topic/" + group.Key, JsonSerializer.Serialize(push, RelayStore.JsonOptions));
        app.Logger.LogInformation("SIG10_PU01 /topic/{Prod}: {Count} signal(s) to {Sent} subscription(s)", group.Key, group.Count(), sent);
    }
    return Results.Content(JsonSerializer.Serialize(stored, RelayStore.JsonOptions), "application/json; charset=utf-8");
});

app.Run();
