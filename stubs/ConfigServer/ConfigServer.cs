// Stand-in of the game's config server. It answers requests for any host, as a proxy is asked, with the
// file under its www/ folder named by the request's path, the query left out. A run points the game at
// it with http_proxy=http://127.0.0.1:<port>; the addresses in the code stay as they are.
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

public static class ConfigServer {
    public static readonly string DefaultRoot = Path.Combine(AppContext.BaseDirectory, "www");

    public static void Main(string[] args) {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
        Start(port, DefaultRoot);
        Console.WriteLine("config server on 127.0.0.1:" + port);
        Task.Delay(-1).Wait();
    }

    public static HttpListener Start(int port, string root) {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://*:" + port + "/");
        listener.Start();
        Task.Run(async () => {
            while (listener.IsListening) {
                HttpListenerContext context;
                try {
                    context = await listener.GetContextAsync();
                } catch (Exception) {
                    return;
                }
                Answer(context, root);
            }
        });
        return listener;
    }

    static void Answer(HttpListenerContext context, string root) {
        string file = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/')));
        if (file.StartsWith(Path.GetFullPath(root)) && File.Exists(file)) {
            byte[] body = File.ReadAllBytes(file);
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
        } else {
            context.Response.StatusCode = 404;
        }
        context.Response.Close();
    }
}
