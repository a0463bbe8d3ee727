// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest and its factories (no Unity here): real HTTP through
// System.Net.Http on a background task; file paths and file:// URLs are read from disk. The reply is handed to the
// download handler on the thread that first sees isDone (the main thread), as Unity does. Every sent request counts
// in Engine.RequestsInFlight until its reply (or failure) has arrived.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
        public override bool isDone { get { return webRequest.isDone; } }
        public override float progress { get { return webRequest.downloadProgress; } }
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET", kHttpVerbHEAD = "HEAD", kHttpVerbPOST = "POST", kHttpVerbPUT = "PUT", kHttpVerbDELETE = "DELETE";
        static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        /// <summary>
        /// In this stub, url and method can still be changed after SendWebRequest, whereas Unity
        /// throws InvalidOperationException once the request has been sent.
        /// </summary>
        public string url { get; set; }
        public string method { get; set; }
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        /// <summary>
        /// In this stub, these headers are filled only by Post with a WWWForm, whereas Unity also
        /// lets callers add them through SetRequestHeader.
        /// </summary>
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        UnityWebRequestAsyncOperation op;
        readonly CancellationTokenSource cts = new CancellationTokenSource();
        volatile bool fetched, done;
        string netError;
        internal string reason;
        byte[] body;
        long length = -1, got;
        bool aborted;

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        { this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler; }

        public long responseCode { get; private set; }
        public bool isNetworkError { get { return isDone && netError != null; } }
        public bool isHttpError { get { return isDone && netError == null && responseCode >= 400; } }
        public string error
        {
            get
            {
                if (!isDone) return null;
                if (netError != null) return netError;
                if (responseCode >= 400) return "HTTP/1.1 " + responseCode + " " + reason;
                return downloadHandler?.failure;
            }
        }
        public bool isDone
        {
            get
            {
                if (done || !fetched) return done;
                lock (headers) if (!done) Finish();
                return true;
            }
        }
        public float downloadProgress { get { return isDone ? 1f : length > 0 ? (float)Interlocked.Read(ref got) / length : 0f; } }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (op != null) throw new InvalidOperationException("UnityWebRequest has already been sent and its request cannot be modified");
            op = new UnityWebRequestAsyncOperation { webRequest = this };
            Interlocked.Increment(ref Engine.RequestsInFlight);
            Task.Run(Fetch);
            return op;
        }

        async Task Fetch()
        {
            try
            {
                if (timeout > 0) cts.CancelAfter(timeout * 1000);
                string path = FilePath(url);
                if (path != null)
                {
                    if (!File.Exists(path)) throw new IOException("Cannot connect to destination host");
                    body = await File.ReadAllBytesAsync(path, cts.Token);
                    length = got = body.Length;
                    responseCode = 200;
                    return;
                }
                var req = new HttpRequestMessage(new HttpMethod(method ?? kHttpVerbGET), url.Contains("://") ? url : "http://" + url);
                if (uploadHandler != null)
                {
                    req.Content = new ByteArrayContent(uploadHandler.data ?? new byte[0]);
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType ?? "application/octet-stream");
                }
                foreach (var h in headers)
                    if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
                    { req.Content.Headers.Remove(h.Key); req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); }
                using (HttpResponseMessage resp = await client.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, cts.Token))
                {
                    length = resp.Content.Headers.ContentLength ?? -1;
                    responseCode = (long)resp.StatusCode;
                    reason = resp.ReasonPhrase;
                    var ms = new MemoryStream();
                    using (Stream s = await resp.Content.ReadAsStreamAsync(cts.Token))
                    {
                        var buf = new byte[65536];
                        for (int n; (n = await s.ReadAsync(buf, 0, buf.Length, cts.Token)) > 0;)
                        { ms.Write(buf, 0, n); Interlocked.Add(ref got, n); }
                    }
                    body = ms.ToArray();
                }
            }
            catch (Exception e)
            {
                netError = aborted ? "Request aborted" : e is OperationCanceledException ? "Request timeout"
                    : e is HttpRequestException h && h.InnerException is System.Net.Sockets.SocketException se
                      && se.SocketErrorCode == System.Net.Sockets.SocketError.HostNotFound ? "Cannot resolve destination host"
                    : e is UriFormatException || e is InvalidOperationException || e is NotSupportedException ? "Invalid URL" : "Cannot connect to destination host";
                responseCode = 0;
                body = null;
            }
            finally
            {
                fetched = true;
                Interlocked.Increment(ref Engine.RequestsFinished);
                Interlocked.Decrement(ref Engine.RequestsInFlight);
            }
        }

        // Hands the reply to the download handler (Unity calls these on the main thread).
        void Finish()
        {
            DownloadHandler h = downloadHandler;
            if (h != null && body != null && netError == null)
            {
                try
                {
                    if (length >= 0) h.ReceiveContentLength((int)length);
                    if (body.Length > 0) h.ReceiveData(body, body.Length);
                    h.CompleteContent();
                }
                catch (Exception e) { h.failure = e.Message; }
                h.isDone = true;
            }
            done = true;
            op?.Complete();
        }

        internal static string FilePath(string url)
        {
            if (url == null) return null;
            if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) return new Uri(url).LocalPath;
            return Path.IsPathRooted(url) ? url : null;
        }

        public void Abort()
        {
            if (op == null || fetched) return;
            aborted = true;
            cts.Cancel();
        }

        public void Dispose()
        {
            Abort();
            downloadHandler?.Dispose();
            uploadHandler?.Dispose();
        }

        // ---- factories ----
        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }
        public static UnityWebRequest Head(string uri) { return new UnityWebRequest(uri, kHttpVerbHEAD); }
        public static UnityWebRequest Delete(string uri) { return new UnityWebRequest(uri, kHttpVerbDELETE); }
        public static UnityWebRequest Put(string uri, byte[] bodyData)
        { return new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData)); }
        public static UnityWebRequest Put(string uri, string bodyData) { return Put(uri, Encoding.UTF8.GetBytes(bodyData)); }

        // Like Unity (before 2022), the string is URL-escaped and sent as a form body.
        public static UnityWebRequest Post(string uri, string postData)
        { return Post(uri, Encoding.UTF8.GetBytes(Uri.EscapeDataString(postData ?? "")), "application/x-www-form-urlencoded"); }
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            UnityWebRequest r = Post(uri, formData.data, null);
            foreach (var h in formData.headers) r.headers[h.Key] = h.Value;
            return r;
        }
        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        { return Post(uri, SerializeSimpleForm(formFields), "application/x-www-form-urlencoded"); }
        public static UnityWebRequest Post(string uri, List<IMultipartFormSection> multipartFormSections)
        { return Post(uri, multipartFormSections, GenerateBoundary()); }
        public static UnityWebRequest Post(string uri, List<IMultipartFormSection> multipartFormSections, byte[] boundary)
        {
            return Post(uri, SerializeFormSections(multipartFormSections, boundary),
                "multipart/form-data; boundary=" + Encoding.UTF8.GetString(boundary));
        }
        static UnityWebRequest Post(string uri, byte[] data, string contentType)
        {
            var up = new UploadHandlerRaw(data) { contentType = contentType };
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), up);
        }

        public static UnityWebRequest GetAssetBundle(string uri) { return GetAssetBundle(uri, 0u); }
        public static UnityWebRequest GetAssetBundle(string uri, uint crc)
        { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerAssetBundle(uri, crc), null); }
        public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc)
        { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerAssetBundle(uri, version, crc), null); }
        public static UnityWebRequest GetAssetBundle(string uri, Hash128 hash, uint crc)
        { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerAssetBundle(uri, hash, crc), null); }

        public static byte[] GenerateBoundary()
        {
            const string chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
            var rnd = new System.Random();
            return Encoding.ASCII.GetBytes(Enumerable.Range(0, 40).Select(_ => chars[rnd.Next(chars.Length)]).ToArray());
        }

        public static byte[] SerializeSimpleForm(Dictionary<string, string> formFields)
        {
            return Encoding.UTF8.GetBytes(string.Join("&", formFields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? ""))));
        }

        public static byte[] SerializeFormSections(List<IMultipartFormSection> multipartFormSections, byte[] boundary)
        {
            var ms = new MemoryStream();
            void W(string s) { byte[] b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
            string bd = Encoding.UTF8.GetString(boundary);
            foreach (IMultipartFormSection s in multipartFormSections)
            {
                W("\r\n--" + bd + "\r\nContent-Disposition: form-data; name=\"" + s.sectionName + "\"");
                if (s.fileName != null) W("; filename=\"" + s.fileName + "\"");
                W("\r\n");
                if (s.contentType != null) W("Content-Type: " + s.contentType + "\r\n");
                W("\r\n");
                byte[] d = s.sectionData ?? new byte[0];
                ms.Write(d, 0, d.Length);
            }
            W("\r\n--" + bd + "--");
            return ms.ToArray();
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) { return GetTexture(uri, false); }
        public static UnityWebRequest GetTexture(string uri, bool nonReadable)
        { return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerTexture(!nonReadable), null); }
    }

    public static class UnityWebRequestMultimedia
    {
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType)
        { return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerAudioClip(uri, audioType), null); }
    }
}
