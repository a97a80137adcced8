// Stand-in for the events backend: answers GET /api/GetByGroupId?groupId=X on 127.0.0.1 with that
// group and its events, from data.json.
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

var port = int.Parse(args[0]);
EventsServer.Start(port);
Console.WriteLine($"Events backend on http://127.0.0.1:{port}");
Thread.Sleep(Timeout.Infinite);

public static class EventsServer
{
    public static HttpListener Start(int port)
    {
        var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        _ = Serve(listener, data);
        return listener;
    }

    static async Task Serve(HttpListener listener, JsonNode data)
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) when (!listener.IsListening) { return; }

            Console.WriteLine($"{context.Request.HttpMethod} {context.Request.Url.PathAndQuery}");
            var groupId = context.Request.QueryString["groupId"];
            JsonArray OfGroup(string list) =>
                new(data[list].AsArray().Where(x => (string)x["groupId"] == groupId).Select(x => x.DeepClone()).ToArray());
            if (context.Request.Url.AbsolutePath == "/api/GetByGroupId")
            {
                var body = Encoding.UTF8.GetBytes(new JsonObject { ["groups"] = OfGroup("groups"), ["events"] = OfGroup("events") }.ToJsonString());
                context.Response.ContentType = "application/json";
                await context.Response.OutputStream.WriteAsync(body);
            }
            else
            {
                context.Response.StatusCode = 404;
            }
            context.Response.Close();
        }
    }
}
