// Stand-in of the Unity engine's WWW and AssetBundle: a real, asynchronous HTTP GET. The
// UNITY_WWW_HOST setting (for example http://127.0.0.1:8190) sends every request to that host
// with its own path and query, so the code's fixed web addresses reach this machine.
// LoadFromCacheOrDownload keeps what it downloaded, per address and version, beside the save.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static int pending;
        /// <summary>Requests not yet answered.</summary>
        internal static int Pending { get { return pending; } }
        readonly Task task;
        readonly System.Threading.CancellationTokenSource cancel = new System.Threading.CancellationTokenSource();
        byte[] data;
        string failure;

        public WWW(string url) : this(url, null) { }

        /// <summary>A GET whose answer is kept in the cache file, or read from it once it is there.</summary>
        WWW(string url, string cache)
        {
            this.url = url;
            if (cache != null && File.Exists(cache))
            {
                data = File.ReadAllBytes(cache);
                task = Task.CompletedTask;
                return;
            }
            System.Threading.Interlocked.Increment(ref pending);
            task = Fetch(Redirect(url), cache);
        }

        public string url { get; private set; }

        static string Redirect(string url)
        {
            string host = Environment.GetEnvironmentVariable("UNITY_WWW_HOST");
            if (string.IsNullOrEmpty(host)) return url;
            Uri u;
            return Uri.TryCreate(url, UriKind.Absolute, out u) ? host.TrimEnd('/') + u.PathAndQuery : host.TrimEnd('/') + "/" + url.TrimStart('/');
        }

        async Task Fetch(string address, string cache)
        {
            try
            {
                using (HttpResponseMessage r = await client.GetAsync(address, cancel.Token).ConfigureAwait(false))
                {
                    byte[] body = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (r.IsSuccessStatusCode) data = body;
                    else failure = (int)r.StatusCode + " " + r.ReasonPhrase;
                    if (data != null && cache != null)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(cache));
                        File.WriteAllBytes(cache, body);
                    }
                }
            }
            catch (Exception e) { failure = e.InnerException?.Message ?? e.Message; }
            finally { System.Threading.Interlocked.Decrement(ref pending); }
        }

        public bool isDone { get { return task.IsCompleted; } }
        public float progress { get { return isDone ? 1 : 0; } }
        /// <summary>null until done, then null on success or what went wrong.</summary>
        public string error { get { return isDone ? failure : null; } }
        public byte[] bytes { get { return isDone && data != null ? data : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public AssetBundle assetBundle { get { return isDone && data != null ? new AssetBundle(data) : null; } }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url, Path.Combine(PlayerPrefs.Path + ".cache", version + "_" + Uri.EscapeDataString(url)));
        }
        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
        public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
        /// <summary>Stops a request still running.</summary>
        public void Dispose() { cancel.Cancel(); }
    }

    /// <summary>A bundle here is a text file naming its assets, one a line; each loads as a blank object.</summary>
    public class AssetBundle : Object
    {
        readonly string[] assets;
        internal AssetBundle(byte[] data)
        {
            assets = Encoding.UTF8.GetString(data).Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
        }
        public Object Load(string name)
        {
            if (destroyed || !assets.Contains(name)) return null;
            GameObject prefab = GameObject.Placeholder(name);
            return prefab;
        }
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }
}
