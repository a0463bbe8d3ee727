// Stand-in for Unity's UnityEngine.WWW and WWWForm (no Unity here): WWW runs a UnityWebRequest (real HTTP, or the
// disk for file paths and file:// URLs) and is waited on as a CustomYieldInstruction. The cache of
// LoadFromCacheOrDownload is not kept: the bundle is fetched every time.
using System;
using System.Collections.Generic;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest req;
        AssetBundle bundle;

        WWW(UnityWebRequest request) { req = request; req.SendWebRequest(); }
        public WWW(string url) : this(UnityWebRequest.Get(url)) { }
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc = 0)
        { return new WWW(UnityWebRequest.GetAssetBundle(url, (uint)version, crc)); }

        public override bool keepWaiting { get { return !req.isDone; } }
        public bool isDone { get { return req.isDone; } }
        public string error
        {
            get
            {
                if (!req.isDone) return null;
                if (req.isNetworkError) return req.error;
                return req.responseCode >= 400 ? req.responseCode + " " + req.reason : req.error;
            }
        }
        public byte[] bytes { get { return req.isDone ? req.downloadHandler.data ?? new byte[0] : new byte[0]; } }
        public string text { get { return req.isDone ? req.downloadHandler.text : ""; } }
        public AssetBundle assetBundle
        {
            get
            {
                if (!req.isDone) return null;
                if (req.downloadHandler is DownloadHandlerAssetBundle h) return h.assetBundle;
                return bundle ?? (bundle = AssetBundle.LoadFromMemory(bytes));
            }
        }
        public void Dispose() { req.Dispose(); }
    }

    // Fields are sent URL-encoded, as Unity sends a form without binary data.
    public class WWWForm
    {
        readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        public void AddField(string fieldName, string value) { fields[fieldName] = value ?? ""; }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }
        public byte[] data { get { return UnityWebRequest.SerializeSimpleForm(fields); } }
    }
}
