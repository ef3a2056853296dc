// Stand-in for the studio's web service (not to be had here): a plain HTTP server on loopback that
// answers GET from the files in stubs/studio: the ad ID config, the promotion feed and the feed's image;
// anything else is 404. The host starts it and points the scripts' fixed addresses at it with
// WWW.proxy = service.Address; the host part of a request is ignored.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class StudioWebService
{
    static readonly Dictionary<string, string> Routes = new Dictionary<string, string>
    {
        { "/sandbox/mobileapps/apps/getCategory/?id=1135", "config.json" },
        { "/sandbox/mobileapps/apps/getCategory/?id=988", "feed.json" },
        { "/images/tile.png", "tile.png" },
    };

    static StudioWebService running;
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

    public string Address { get; }

    StudioWebService()
    {
        listener.Start();
        Address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        Task.Run(Serve);
    }

    /// <summary>Starts the service once for this process and gives it.</summary>
    public static StudioWebService Start() => running ?? (running = new StudioWebService());

    async Task Serve()
    {
        while (true)
        {
            TcpClient client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(() => Answer(client));
        }
    }

    static void Answer(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            string[] requestLine = (reader.ReadLine() ?? "").Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }
            // Through a proxy the target is a whole URL; only its path and query count.
            string target = requestLine.Length > 1 ? requestLine[1] : "";
            if (Uri.TryCreate(target, UriKind.Absolute, out Uri uri))
            {
                target = uri.PathAndQuery;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "studio", Routes.TryGetValue(target, out string name) ? name : "");
            bool found = requestLine[0] == "GET" && name != null && File.Exists(file);
            byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("Not Found");
            string head = "HTTP/1.1 " + (found ? "200 OK" : "404 Not Found") + "\r\nContent-Type: " + (file.EndsWith(".png") ? "image/png" : "application/json")
                + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
            stream.Write(Encoding.ASCII.GetBytes(head));
            stream.Write(body);
        }
    }
}
