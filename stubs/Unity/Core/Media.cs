// Stand-in for Unity's media and rendering types (no Unity engine here): textures hold RGBA pixels (LoadImage via StbImageSharp,
// EncodeToPNG via StbImageWriteSharp); a camera draws nothing (a render is blank) and maps screen to world orthographically;
// an AudioSource only records its clip; an Animator only keeps its parameters; an AssetBundle holds the assets it was given.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        internal Color32b[] pixels;
        public TextureFormat format { get; private set; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            format = textureFormat;
            Resize(width, height);
        }
        void Resize(int w, int h) { width = w; height = h; pixels = new Color32b[Math.Max(0, w * h)]; }

        /// <summary>
        /// Decoding uses StbImageSharp. On failure the texture becomes 8 by 8 with all pixels left
        /// at zero, and the method returns false.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            try
            {
                var img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                Resize(img.Width, img.Height);
                // Unity's rows run bottom-up; the decoded rows run top-down.
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        int s = ((height - 1 - y) * width + x) * 4;
                        pixels[y * width + x] = new Color32b(img.Data[s], img.Data[s + 1], img.Data[s + 2], img.Data[s + 3]);
                    }
                return true;
            }
            catch (Exception) { Resize(8, 8); return false; }
        }

        public byte[] EncodeToPNG()
        {
            bool alpha = format != TextureFormat.RGB24;
            int n = alpha ? 4 : 3;
            var data = new byte[width * height * n];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color32b p = pixels[(height - 1 - y) * width + x];
                    int d = (y * width + x) * n;
                    data[d] = p.r; data[d + 1] = p.g; data[d + 2] = p.b;
                    if (alpha) data[d + 3] = p.a;
                }
            using (var ms = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WritePng(data, width, height,
                    alpha ? StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha : StbImageWriteSharp.ColorComponents.RedGreenBlue, ms);
                return ms.ToArray();
            }
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            // The active render texture is blank: the area read becomes black (opaque).
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int px = destX + x, py = destY + y;
                    if (px >= 0 && py >= 0 && px < width && py < height) pixels[py * width + px] = new Color32b(0, 0, 0, 255);
                }
        }
        /// <summary>
        /// Pixels live only in the managed array, so there is nothing to upload. In Unity, Apply
        /// sends the pixel changes to the GPU.
        /// </summary>
        public void Apply() { }
    }

    internal struct Color32b
    {
        public byte r, g, b, a;
        public Color32b(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public int depth;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public RenderTexture targetTexture { get; set; }
        /// <summary>
        /// Nothing is drawn. A target render texture stays blank, which is why ReadPixels writes
        /// opaque black.
        /// </summary>
        public void Render() { }

        /// <summary>
        /// The mapping is always orthographic, with the camera centred on the screen. Unity maps
        /// perspective cameras through their projection instead.
        /// </summary>
        float Ppu { get { return Screen.height / (2f * orthographicSize); } }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * Ppu + Screen.width / 2f, (p.y - c.y) * Ppu + Screen.height / 2f, p.z - c.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3((s.x - Screen.width / 2f) / Ppu + c.x, (s.y - Screen.height / 2f) / Ppu + c.y, s.z + c.z);
        }
        public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), Vector3.forward); }
    }

    public class Renderer : Component
    {
        public int lightmapIndex = -1;
        public Vector4 lightmapScaleOffset = new Vector4(1, 1, 0, 0);
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>
        /// The value is only stored. No state machine or animation reacts to it, unlike Unity's
        /// Animator.
        /// </summary>
        public void SetBool(string name, bool value) { parameters[name] = value; }
    }

    public enum AudioType { UNKNOWN = 0, ACC = 1, AIFF = 2, MOD = 12, MPEG = 13, OGGVORBIS = 14, S3M = 17, WAV = 20, XM = 21, XMA = 22, VAG = 23, AUDIOQUEUE = 24 }

    public sealed class AudioClip : Object
    {
        public int samples { get; private set; }
        AudioClip() { }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public List<AudioClip> played { get; } = new List<AudioClip>();
        /// <summary>
        /// Only the clip is recorded in played, so the host can inspect it. No sound is produced.
        /// </summary>
        public void Play() { if (clip != null) played.Add(clip); }
    }

    public sealed class AssetBundle : Object
    {
        readonly List<Object> assets = new List<Object>();
        AssetBundle() { }
        // A bundle made from bytes: the blank placeholder files hold no assets.
        public static AssetBundle LoadFromMemory(byte[] binary) { return binary == null ? null : new AssetBundle(); }
        public Object[] LoadAllAssets() { return assets.ToArray(); }
        public T[] LoadAllAssets<T>() where T : Object { return assets.OfType<T>().ToArray(); }
        public void Unload(bool unloadAllLoadedObjects) { if (unloadAllLoadedObjects) foreach (Object a in assets) a.destroyed = true; destroyed = true; }
    }

    [Serializable]
    public struct Hash128
    {
        readonly ulong u0, u1;
        public Hash128(uint a, uint b, uint c, uint d) { u0 = (ulong)b << 32 | a; u1 = (ulong)d << 32 | c; }
        public static Hash128 Parse(string hex)
        {
            hex = (hex ?? "").PadRight(32, '0');
            var h = new uint[4];
            for (int i = 0; i < 4; i++) h[i] = Convert.ToUInt32(hex.Substring(i * 8, 8), 16);
            return new Hash128(h[0], h[1], h[2], h[3]);
        }
        public override string ToString() { return ((uint)u0).ToString("x8") + ((uint)(u0 >> 32)).ToString("x8") + ((uint)u1).ToString("x8") + ((uint)(u1 >> 32)).ToString("x8"); }
    }

    public enum LightmapsMode { NonDirectional = 0, CombinedDirectional = 1 }

    public sealed class LightmapData
    {
        public Texture2D lightmapColor, lightmapDir, shadowMask;
    }

    public sealed class LightmapSettings : Object
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
        public static LightmapsMode lightmapsMode { get; set; } = LightmapsMode.CombinedDirectional;
    }
}
