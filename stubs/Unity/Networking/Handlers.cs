// Stand-in for Unity's UnityEngine.Networking download/upload handlers and multipart form sections (no Unity here).
// UnityWebRequest feeds a handler through ReceiveContentLength/ReceiveData/CompleteContent; textures, asset bundles
// and audio clips are made from the bytes on first use (through Texture2D.LoadImage, AssetBundle.LoadFromMemory,
// AudioClip.Create).
using System;
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal string failure;
        public bool isDone { get; internal set; }
        public byte[] data { get { return GetData(); } }
        public string text { get { return GetText(); } }
        protected internal virtual byte[] GetData() { return null; }
        protected internal virtual string GetText()
        {
            byte[] d = GetData();
            return d != null && d.Length > 0 ? Encoding.UTF8.GetString(d) : "";
        }
        protected internal virtual bool ReceiveData(byte[] data, int dataLength) { return true; }
        protected internal virtual void ReceiveContentLengthHeader(ulong contentLength) { ReceiveContentLength((int)contentLength); }
        protected internal virtual void ReceiveContentLength(int contentLength) { }
        protected internal virtual void CompleteContent() { }
        protected internal virtual float GetProgress() { return 0f; }
        public virtual void Dispose() { }
    }

    public class DownloadHandlerScript : DownloadHandler { }

    public class DownloadHandlerBuffer : DownloadHandler
    {
        readonly MemoryStream ms = new MemoryStream();
        protected internal override bool ReceiveData(byte[] data, int dataLength) { ms.Write(data, 0, dataLength); return true; }
        protected internal override byte[] GetData() { return ms.ToArray(); }
    }

    // Writes the body (an error reply's too) to the file. Unity throws on text/data access; here they are null.
    public class DownloadHandlerFile : DownloadHandler
    {
        readonly string path;
        FileStream fs;
        public DownloadHandlerFile(string path) { this.path = path; }
        protected internal override bool ReceiveData(byte[] data, int dataLength)
        {
            if (fs == null) fs = File.Create(path);
            fs.Write(data, 0, dataLength);
            return true;
        }
        protected internal override void CompleteContent() { if (fs == null) fs = File.Create(path); Dispose(); }
        protected internal override string GetText() { throw new System.NotSupportedException("Raw data access is not supported"); }
        public override void Dispose() { fs?.Dispose(); fs = null; }
    }

    public class DownloadHandlerTexture : DownloadHandlerBuffer
    {
        Texture2D tex;
        public DownloadHandlerTexture() { }
        /// <summary>
        /// The readable flag is ignored in this stub, whereas in Unity passing false gives a
        /// texture whose pixel data cannot be read back from script.
        /// </summary>
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture
        {
            get
            {
                if (tex == null && isDone)
                {
                    var t = new Texture2D(2, 2);
                    if (t.LoadImage(GetData())) tex = t;
                }
                return tex;
            }
        }
        public static Texture2D GetContent(UnityWebRequest www) { return ((DownloadHandlerTexture)www.downloadHandler).texture; }
    }

    public class DownloadHandlerAssetBundle : DownloadHandlerBuffer
    {
        readonly string url;
        readonly uint crc;
        AssetBundle bundle;
        public DownloadHandlerAssetBundle(string url, uint crc) { this.url = url; this.crc = crc; }
        /// <summary>
        /// Version and hash are ignored in this stub, so nothing is cached, whereas Unity uses them
        /// to key its asset bundle cache and can skip the download when a matching version is
        /// already stored.
        /// </summary>
        public DownloadHandlerAssetBundle(string url, uint version, uint crc) : this(url, crc) { }
        public DownloadHandlerAssetBundle(string url, Hash128 hash, uint crc) : this(url, crc) { }
        protected internal override void CompleteContent()
        {
            uint c = Crc32(GetData());
            if (crc != 0 && c != crc)
                failure = "CRC Mismatch. Provided " + crc + ", calculated " + c + " from data. Will not load AssetBundle '" + url + "'";
        }
        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && isDone && failure == null) bundle = AssetBundle.LoadFromMemory(GetData());
                return bundle;
            }
        }
        public static AssetBundle GetContent(UnityWebRequest www) { return ((DownloadHandlerAssetBundle)www.downloadHandler).assetBundle; }

        static uint Crc32(byte[] d)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in d)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? (c >> 1) ^ 0xEDB88320 : c >> 1;
            }
            return ~c;
        }
    }

    // A clip of the sound's length (WAV headers are read; other formats give a one-sample clip). It plays nothing.
    public class DownloadHandlerAudioClip : DownloadHandlerBuffer
    {
        readonly string url;
        AudioClip clip;
        /// <summary>
        /// The audioType argument is ignored in this stub, whereas Unity uses it to choose how the
        /// downloaded bytes are decoded.
        /// </summary>
        public DownloadHandlerAudioClip(string url, AudioType audioType) { this.url = url; }
        public AudioClip audioClip
        {
            get
            {
                if (clip != null || !isDone) return clip;
                byte[] d = GetData();
                int ch = 1, hz = 44100, samples = 1;
                if (d.Length >= 44 && Encoding.ASCII.GetString(d, 0, 4) == "RIFF")
                {
                    ch = Math.Max(1, (int)BitConverter.ToInt16(d, 22));
                    hz = Math.Max(1, BitConverter.ToInt32(d, 24));
                    int bytes = Math.Max(1, BitConverter.ToInt16(d, 34) / 8);
                    samples = Math.Max(1, (d.Length - 44) / (ch * bytes));
                }
                clip = AudioClip.Create(Path.GetFileNameWithoutExtension(url ?? ""), samples, ch, hz, false);
                return clip;
            }
        }
        public static AudioClip GetContent(UnityWebRequest www) { return ((DownloadHandlerAudioClip)www.downloadHandler).audioClip; }
    }

    public class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
        public virtual void Dispose() { }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public interface IMultipartFormSection
    {
        string sectionName { get; }
        byte[] sectionData { get; }
        string fileName { get; }
        string contentType { get; }
    }

    public class MultipartFormDataSection : IMultipartFormSection
    {
        public string sectionName { get; }
        public byte[] sectionData { get; }
        public string fileName { get { return null; } }
        public string contentType { get; }
        public MultipartFormDataSection(string sectionName, string data)
        { this.sectionName = sectionName; sectionData = Encoding.UTF8.GetBytes(data); contentType = "text/plain; encoding=utf-8"; }
    }

    public class MultipartFormFileSection : IMultipartFormSection
    {
        public string sectionName { get; }
        public byte[] sectionData { get; }
        public string fileName { get; }
        public string contentType { get; }
        public MultipartFormFileSection(string name, byte[] data, string fileName, string contentType)
        {
            sectionName = name ?? "file"; sectionData = data;
            this.fileName = fileName ?? "file.dat"; this.contentType = contentType ?? "application/octet-stream";
        }
        public MultipartFormFileSection(byte[] data) : this(null, data, null, null) { }
        public MultipartFormFileSection(string fileName, byte[] data) : this(null, data, fileName, null) { }
        public MultipartFormFileSection(string data, string fileName)
            : this(null, Encoding.UTF8.GetBytes(data), fileName, "text/plain; charset=utf-8") { }
    }
}
