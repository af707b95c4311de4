// Stand-in for UnityEngine.WWW and Texture2D: a GET of an http(s) URL (HttpClient) or a file://
// URL that the caller polls with isDone. The host may redirect a URL prefix (EngineHost.RedirectUrl).
// Not Unity's code.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class Texture2D : Object
    {
        public byte[] bytes;
    }

    public sealed class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly CancellationTokenSource cancel = new CancellationTokenSource();
        private readonly Task<byte[]> download;

        public readonly string url;

        public WWW(string url)
        {
            this.url = url;
            download = Fetch(Redirect(url), cancel.Token);
        }

        private static string Redirect(string url)
        {
            var prefix = EngineHost.urlRedirects.Keys.FirstOrDefault(url.StartsWith);
            return prefix == null ? url : EngineHost.urlRedirects[prefix] + url.Substring(prefix.Length);
        }

        private static async Task<byte[]> Fetch(string url, CancellationToken token)
        {
            var uri = new Uri(url);
            if (uri.IsFile)
            {
                return await File.ReadAllBytesAsync(uri.LocalPath, token);
            }
            return await client.GetByteArrayAsync(uri, token);
        }

        public bool isDone
        {
            get { return download.IsCompleted; }
        }

        public string error
        {
            get
            {
                if (download.IsCanceled)
                {
                    return "Request was cancelled";
                }
                return download.IsFaulted ? download.Exception.GetBaseException().Message : null;
            }
        }

        public byte[] bytes
        {
            get { return download.IsCompletedSuccessfully ? download.Result : new byte[0]; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        public Texture2D texture
        {
            // The texture holds the raw downloaded bytes, undecoded and named by the url. Unity
            // decodes the image into pixels.
            get { return new Texture2D { bytes = bytes, name = url }; }
        }

        public void Dispose()
        {
            cancel.Cancel();
        }
    }
}
