// Stand-in of the outside web servers the game's code names: the Beijing time page (the day as
// "year;month;day;" in its text, as StandardTime reads it) and the map packages the game
// downloads, served from files/ beside it. It listens on this machine only.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public sealed class WebStandIn : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly TimeSpan dateOffset;
    readonly string files = Path.Combine(AppContext.BaseDirectory, "files");

    /// <summary>Serves on the prefix, e.g. http://127.0.0.1:8190/; the time page gives today moved by dateOffset.</summary>
    public WebStandIn(string prefix, TimeSpan dateOffset)
    {
        this.dateOffset = dateOffset;
        listener.Prefixes.Add(prefix);
        listener.Start();
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            Answer(context);
        }
    }

    void Answer(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath.Trim('/');
        byte[] body;
        if (path == "beijing")
        {
            DateTime day = DateTime.Today + dateOffset;
            body = Encoding.UTF8.GetBytes("<html><body><script>var year=" + day.Year + ";var month=" + day.ToString("MM") + ";var day=" + day.ToString("dd") + ";</script>北京时间</body></html>");
            context.Response.ContentType = "text/html; charset=utf-8";
        }
        else
        {
            string file = Path.GetFullPath(Path.Combine(files, path));
            if (!file.StartsWith(files, StringComparison.Ordinal) || !File.Exists(file))
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }
            body = File.ReadAllBytes(file);
        }
        context.Response.ContentLength64 = body.Length;
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    public void Dispose() { listener.Close(); }

    /// <summary>Runs until stopped: dotnet run --project stubs/Web [port], 8190 by default.</summary>
    public static void Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : "8190";
        using (new WebStandIn("http://127.0.0.1:" + port + "/", TimeSpan.Zero))
        {
            Console.WriteLine("Web stand-in on http://127.0.0.1:" + port + "/ (Ctrl+C to stop)");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
