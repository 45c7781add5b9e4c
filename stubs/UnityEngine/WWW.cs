// Stand-in for UnityEngine.WWW (Unity engine): a download started at once, read from a file or over HTTP in the background.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Task<byte[]> download;

        public WWW(string url)
        {
            this.url = url;
            download = url.StartsWith("http", StringComparison.OrdinalIgnoreCase)
                ? new HttpClient().GetByteArrayAsync(url)
                : Task.Run(() => File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url));
        }

        public string url { get; }

        public bool isDone
        {
            get { return download.IsCompleted; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public float progress
        {
            // Progress is 0 until the download finishes and then jumps to 1; Unity's WWW reports
            // fractions between 0 and 1 as data arrives.
            get { return isDone ? 1f : 0f; }
        }

        public string error
        {
            get { return download.IsFaulted ? download.Exception.GetBaseException().Message : null; }
        }

        public byte[] bytes
        {
            get { return download.IsCompletedSuccessfully ? download.Result : new byte[0]; }
        }

        public int bytesDownloaded
        {
            get { return bytes.Length; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        public void Dispose()
        {
        }
    }
}
