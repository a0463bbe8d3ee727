/*
 * Exercises the library's public calls through the Engine frame loop and checks their results
 * against literal expected strings and values. Most tests start with Reset, which clears the
 * shared engine and the SelmerioUI singleton, so state from one test cannot leak into the next.
 * The web tests all follow the same order. They queue every request against an Echo listener,
 * check the answers that come back at once, then Pump the frames and check the rest. Each callback
 * writes "code text" into a dictionary under its own key, which keeps the assertions plain string
 * comparisons. The last two tests feed literal strings to the question-bank and plot-description
 * parsers and inspect the entries they build.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Selmerio.ai.core;
using Selmerio.ai.core.pooling;
using Selmerio.framework;
using Selmerio.mvvm;
using Selmerio.tool;
using Selmerio.ui;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

// The public call families L1-L9 of ../shared/JOBS.md and the parsing rules they rest on, run through the stand-in's
// frame loop; web calls go to a local HttpListener.
public class LibraryTests
{
    // A fresh engine and a fresh SelmerioUI (its cache and orientation are static state).
    static void Reset()
    {
        Engine.Reset();
        // Nulls the private static field behind SingletonByClass<SelmerioUI>.instance, so the next
        // access to instance builds a new SelmerioUI with an empty cache.
        typeof(SingletonByClass<SelmerioUI>).GetField("selmerio_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    // Frames until every request and the coroutine that waits on it are done.
    static void Pump() { Engine.RunUntilIdle(); Engine.Frame(); }

    // Replies to each request: /missing 404, /empty nothing, /png a 3x2 PNG, /wav a 100-sample WAV, else "METHOD /path body".
    sealed class Echo : IDisposable
    {
        /// <summary>
        /// One listener for each Echo, so each test gets its own port and its own request log.
        /// </summary>
        readonly HttpListener http = new HttpListener();
        public readonly string Url;
        /// <summary>
        /// Written by the server task and read by the test thread, so additions are made under a
        /// lock on the list itself.
        /// </summary>
        public readonly List<string> Seen = new List<string>();

        public Echo()
        {
            // HttpListener only accepts prefixes that end in a slash, which is why the Url keeps
            // the trailing "/".
            Url = "http://127.0.0.1:" + Server.FreePort() + "/";
            http.Prefixes.Add(Url);
            http.Start();
            // The serving loop runs in the background without being awaited, and it ends only when
            // Dispose closes the listener.
            Task.Run(Serve);
        }

        async Task Serve()
        {
            while (http.IsListening)
            {
                HttpListenerContext c;
                // GetContextAsync throws once the listener is closed, and that exception is what
                // ends the loop.
                try { c = await http.GetContextAsync(); } catch { return; }
                string path = c.Request.Url.AbsolutePath, body = new StreamReader(c.Request.InputStream).ReadToEnd();
                // Each entry is "METHOD path content-type body". L2 relies on this to check the
                // Content-Type sent by a PUT.
                lock (Seen) Seen.Add(c.Request.HttpMethod + " " + path + " " + c.Request.ContentType + " " + body);
                // /missing is not special-cased here, so it still gets the echo body "GET /missing
                // ". L2 expects that body in JRService's error text, while L1 expects
                // SelmerioService to report empty text.
                byte[] reply = path == "/png" ? new Texture2D(3, 2).EncodeToPNG() : path == "/wav" ? Wav(100)
                    : path == "/empty" ? new byte[0] : Encoding.UTF8.GetBytes(c.Request.HttpMethod + " " + path + " " + body);
                if (path == "/missing") c.Response.StatusCode = 404;
                // HEAD replies carry no body, which is why "head text" in L1 comes back as "200 "
                // with empty text.
                if (c.Request.HttpMethod != "HEAD") c.Response.OutputStream.Write(reply, 0, reply.Length);
                c.Response.Close();
            }
        }

        /// <summary>
        /// Builds a 44-byte header followed by two zero bytes per 16-bit sample. For 100 samples
        /// that gives 44 + 200 = 244 bytes. Only a few header fields are set: RIFF at offset 0, one
        /// channel at 22, 8000 Hz at 24 and 16 bits per sample at 34. Every other byte stays zero.
        /// </summary>
        static byte[] Wav(int samples)
        {
            var b = new byte[44 + samples * 2];
            Encoding.ASCII.GetBytes("RIFF").CopyTo(b, 0);
            BitConverter.GetBytes((short)1).CopyTo(b, 22);
            BitConverter.GetBytes(8000).CopyTo(b, 24);
            BitConverter.GetBytes((short)16).CopyTo(b, 34);
            return b;
        }

        /// <summary>
        /// Closing the listener makes the pending GetContextAsync throw, which stops Serve.
        /// </summary>
        public void Dispose() { http.Close(); }
    }

    // A JinRongExperienceManager past its Awake (the objects it looks up exist) whose Start, which opens a scenario, never runs.
    static JinRongExperienceManager Manager()
    {
        new GameObject("SeverManager");
        // The UI manager is disabled as soon as it is created, so its Start and Update never run
        // in these tests.
        new GameObject("UICanvas", typeof(RectTransform), typeof(JinRongExperienceUIManager)).GetComponent<JinRongExperienceUIManager>().enabled = false;
        // Each camera is created under one of the exact names in this array.
        foreach (string cam in new[] { "ScenarioOneDefultCamera", "ScenarioTwoDefultCamera", "ScenarioFour1DefultCamera", "ScenarioFour2DefultCamera" })
            new GameObject(cam, typeof(Camera));
        // AudioSource and AudioManager are passed to the GameObject constructor, so they already
        // exist when AddComponent creates the manager.
        var m = new GameObject("JinRongExperienceManager", typeof(AudioSource), typeof(AudioManager)).AddComponent<JinRongExperienceManager>();
        m.enabled = false;
        return m;
    }

    [Fact]
    public void L1_SelmerioService_AnswersEveryVerbFormAndDownload()
    {
        Reset();
        using (var echo = new Echo())
        {
            // The folder is only named here and never created by the test, so GetFile has to
            // create it when it writes the file.
            string u = echo.Url, dir = Path.Combine(Path.GetTempPath(), "lib-" + Guid.NewGuid().ToString("N"));
            var got = new SortedDictionary<string, string>();
            var progress = new List<float>();
            var s = new SelmerioService();
            // These local helpers build callback holders that store "code text" (or a code plus a
            // summary of the result) under key k. Each later assertion reads one of these keys.
            SelmerioService.SelmerioService_text T(string k) => new SelmerioService.SelmerioService_text { callback = (c, t, e) => got[k] = c + " " + t };
            SelmerioService.SelmerioService_data D(string k) => new SelmerioService.SelmerioService_data { callback = (c, d, e) => got[k] = c + " " + Encoding.UTF8.GetString(d) };
            SelmerioService.SelmerioService_UnityWebRequest R(string k) => new SelmerioService.SelmerioService_UnityWebRequest { callback = (c, r, e) => got[k] = c + " " + r.method };
            SelmerioService.SelmerioService_assetBundle B(string k) => new SelmerioService.SelmerioService_assetBundle { callback = (c, b, e) => got[k] = c + " " + (b != null) + " " + e };
            var sections = new List<IMultipartFormSection> { new MultipartFormDataSection("k", "v") };
            var form = new WWWForm();
            form.AddField("f", "w");

            s.Get(u + "g", T("get text"));
            // This request also records every download-progress value, so the test can check later
            // that they stay within 0 to 1.
            s.Get(u + "g", new SelmerioService.SelmerioService_data { callback = (c, d, e) => got["get data"] = c + " " + Encoding.UTF8.GetString(d), downloadProgress = progress.Add });
            s.Get(u + "g", R("get request"));
            s.Head(u + "h", R("head request"));
            s.Head(u + "h", T("head text"));
            s.Delete(u + "d", new SelmerioService.SelmerioService_data { callback = (c, d, e) => got["delete data"] = c + " " + (d == null) });
            s.Post(u + "p", new Dictionary<string, string> { { "a", "1" } }, T("post fields"));
            s.Post(u + "p", "raw", D("post string"));
            s.Post(u + "p", sections, T("post multipart"));
            s.Post(u + "p", form, T("post form"));
            // Passes a custom multipart boundary. The echoed body must then contain
            // "--BOUNDARY42".
            s.Post(u + "p", sections, Encoding.ASCII.GetBytes("BOUNDARY42"), T("post boundary"));
            s.Put(u + "u", new byte[] { 65, 66 }, T("put bytes"));
            s.Put(u + "u", "体", D("put string"));
            s.Delete(u + "d", R("delete request"));
            // The server answers 404 and still sends a body. SelmerioService is expected to report
            // "404 " with empty text.
            s.Get(u + "missing", T("http error"));
            s.GetFile(u + "f", Path.Combine(dir, "f.txt"), T("file"));
            s.GetFile(u + "missing", Path.Combine(dir, "m.txt"), T("file error"));
            s.GetTexture(u + "png", new SelmerioService.SelmerioService_texture { callback = (c, t, e) => got["texture"] = c + " " + t.width + "x" + t.height });
            s.GetAssetBundle(u + "b", B("bundle"));
            // A CRC of 12345 is expected to fail with an error that starts with "CRC Mismatch",
            // and the bundle is expected to be null.
            s.GetAssetBundle(u + "b", 12345u, B("bundle wrong crc"));
            s.GetAssetBundle(u + "b", Hash128.Parse("0a"), 0u, B("bundle hash"));
            s.GetAssetBundle(u + "b", 2u, 0u, B("bundle version"));
            s.GetAudioClip(u + "wav", AudioType.WAV, new SelmerioService.SelmerioService_audioClip { callback = (c, a, e) => got["audio"] = c + " " + a.samples });
            // An empty URL is answered synchronously with code -1, before any frame runs, which is
            // why it is asserted before Pump.
            s.Get("", T("empty"));
            Assert.Equal("-1 ", got["empty"]);
            // Every request above is queued before this call, so they all complete during the same
            // Pump.
            Pump();

            Assert.Equal("200 GET /g ", got["get text"]);
            Assert.Equal("200 GET /g ", got["get data"]);
            Assert.Equal("200 GET", got["get request"]);
            Assert.Equal("200 HEAD", got["head request"]);
            Assert.Equal("200 ", got["head text"]);
            // The fields dictionary arrives at the server form-encoded, as "a=1".
            Assert.Equal("200 POST /p a=1", got["post fields"]);
            Assert.Equal("200 POST /p raw", got["post string"]);
            // The multipart body holds the section name in a content-disposition line, with the
            // value "v" on a later line.
            Assert.Matches("name=\"k\"\\s+.*\\s+v", got["post multipart"]);
            Assert.Equal("200 POST /p f=w", got["post form"]);
            Assert.Contains("--BOUNDARY42", got["post boundary"]);
            Assert.Equal("200 PUT /u AB", got["put bytes"]);
            Assert.Equal("200 PUT /u 体", got["put string"]);
            Assert.Equal("200 DELETE", got["delete request"]);
            // DELETE gives code 200 with null data.
            Assert.Equal("200 True", got["delete data"]);
            Assert.Equal("404 ", got["http error"]);
            // On success the text passed to the file callback is the destination path, not the
            // file's content.
            Assert.Equal("200 " + Path.Combine(dir, "f.txt"), got["file"]);
            Assert.Equal("GET /f ", File.ReadAllText(Path.Combine(dir, "f.txt")));
            Assert.False(File.Exists(Path.Combine(dir, "m.txt"))); // the error body is not kept
            Assert.Equal("200 3x2", got["texture"]);
            Assert.Equal("200 True ", got["bundle"]);
            Assert.StartsWith("200 False CRC Mismatch", got["bundle wrong crc"]);
            Assert.Equal("200 True ", got["bundle hash"]);
            Assert.Equal("200 True ", got["bundle version"]);
            Assert.Equal("200 100", got["audio"]);
            Assert.NotEmpty(progress);
            Assert.All(progress, p => Assert.InRange(p, 0f, 1f));

            // An existing file is never overwritten.
            s.GetFile(u + "f", Path.Combine(dir, "f.txt"), T("file again"));
            // GetFile refuses an existing target synchronously with -1 and empty text, without
            // waiting for a frame.
            Assert.Equal("-1 ", got["file again"]);
            // Removes the temporary folder along with f.txt.
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void L2_JRService_ReportsOneOrMinusOneAndStreamsFilesToDisk()
    {
        Reset();
        using (var echo = new Echo())
        {
            string u = echo.Url, dir = Path.Combine(Path.GetTempPath(), "lib-" + Guid.NewGuid().ToString("N"));
            var got = new Dictionary<string, string>();
            // JRService collapses its status to 1 for success and -1 for failure, in place of the
            // HTTP code.
            var j = new JRService();
            JRService.JRService_text T(string k) => new JRService.JRService_text { callback = (c, t, e) => got[k] = c + " " + t };

            j.Get(u + "g", T("get"));
            j.Head(u + "h", new JRService.JRService_UnityWebRequest { callback = (c, r, e) => got["head"] = c + " " + r.responseCode });
            j.Post(u + "p", new Dictionary<string, string> { { "a", "1" } }, T("post"));
            j.Put(u + "u", "体", T("put string"));
            j.Delete(u + "d", new JRService.JRService_data { callback = (c, d, e) => got["delete data"] = c + " " + (d == null) });
            j.Get(u + "missing", T("http error"));
            // The target sits in a subfolder, so GetFile must create nested folders.
            j.GetFile(u + "f", Path.Combine(dir, "sub", "f.txt"), T("file"));
            // An empty reply counts as a failure: its result is expected to start with -1.
            j.GetFile(u + "empty", Path.Combine(dir, "empty.txt"), T("empty file"));
            j.GetFile(u + "missing", Path.Combine(dir, "m.txt"), T("file error"));
            j.GetTexture(u + "png", new JRService.JRService_texture { callback = (c, t, e) => got["texture"] = c + " " + t.width });
            j.Delete("", new JRService.JRService_data { callback = (c, d, e) => got["empty url"] = c + " " + e });
            // An empty URL fails synchronously, and the error text is "Url is null or empty".
            Assert.Equal("-1 Url is null or empty", got["empty url"]);
            Pump();

            Assert.Equal("1 GET /g ", got["get"]);
            Assert.Equal("1 200", got["head"]);
            Assert.Equal("1 POST /p a=1", got["post"]);
            Assert.Equal("1 PUT /u 体", got["put string"]);
            // A string PUT is sent as text/plain in UTF-8.
            Assert.Contains(echo.Seen, r => r.StartsWith("PUT /u text/plain; charset=utf-8 "));
            Assert.Equal("1 True", got["delete data"]);
            // JRService keeps the server's body on failure, so the text is the echo "GET /missing
            // ", not empty as in L1.
            Assert.Equal("-1 GET /missing ", got["http error"]);
            Assert.Equal("1 " + Path.Combine(dir, "sub", "f.txt"), got["file"]);
            Assert.Equal("GET /f ", File.ReadAllText(Path.Combine(dir, "sub", "f.txt")));
            Assert.StartsWith("-1 ", got["empty file"]);
            Assert.False(File.Exists(Path.Combine(dir, "m.txt"))); // the error body is not kept
            Assert.Equal("1 3", got["texture"]);

            j.GetFile(u + "f", Path.Combine(dir, "sub", "f.txt"), T("file again"));
            Assert.Equal("-1 ", got["file again"]);
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void L3_SelmerioUI_LoadsScreensFromSceneOrPrefabCachesAndClears()
    {
        Reset();
        // The canvas prefab is registered under the "Vertical/" folder, which is where the first
        // SelmerioCanvas_load looks.
        Engine.RegisterPrefab("Vertical/Canvas_normal", () => new GameObject("Canvas_normal", typeof(RectTransform)));
        ExperienceSceneBuilder.RegisterPrefabs();
        // Reset has cleared the singleton, so this instance starts with an empty cache.
        var ui = SingletonByClass<SelmerioUI>.instance;

        // Before any scene change, the canvas comes from the orientation folder.
        ui.SelmerioCanvas_load();
        GameObject canvas = GameObject.Find("Canvas_normal");
        Assert.NotNull(canvas);
        // Loading the canvas also creates an EventSystem.
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<EventSystem>());

        // From the scene, one frame later.
        var monitor = new GameObject("monitor").AddComponent<FpsMonitor>();
        FpsMonitor found = null;
        ui.SelmerioUIByAsync_load<FpsMonitor>(v => found = v);
        // The async load does not return its result on the same frame.
        Assert.Null(found);
        Engine.Frame();
        Assert.Same(monitor, found);

        // A scene change (its canvas gone) empties the cache and drops the canvas; later loads still take the orientation folder.
        UnityEngine.Object.Destroy(canvas);
        // Destroy takes effect only at the end of a frame, so one frame runs before clearOnScene
        // sees the canvas gone.
        Engine.Frame();
        ui.clearOnScene();
        Assert.False(ui.SelmerioUI_has<FpsMonitor>());
        ui.SelmerioCanvas_load();
        canvas = GameObject.Find("Canvas_normal");

        // From a prefab: instantiated under the canvas, then cached.
        SelmerioMessgeBox box = null;
        // No scene object of this type exists, so the screen is built from its prefab and named
        // after the type.
        ui.SelmerioUIBySync_load<SelmerioMessgeBox>(v => box = v);
        Assert.Equal("SelmerioMessgeBox", box.name);
        Assert.Same(canvas.transform, box.transform.parent);
        // A second load returns the cached object instead of creating another.
        Assert.Same(box, ui.SelmerioUI_load<SelmerioMessgeBox>());

        // Destroy leaves the object to the callback.
        ui.SelmerioUI_destroy<SelmerioMessgeBox>(v => UnityEngine.Object.Destroy(v.gameObject));
        Assert.False(ui.SelmerioUI_has<SelmerioMessgeBox>());
        Engine.Frame();
        // Uses Unity's overloaded equality, under which a destroyed object compares equal to null.
        Assert.True(box == null);
    }

    [Fact]
    public void L4_MessageAggregator_PublishesToSubscribersByNameAndType()
    {
        // There is no Reset here: the aggregators are per-type singletons, and the unique name
        // "L4" keeps this test apart from others.
        var log = new List<string>();
        MessageHandler<int> h = (sender, a) => log.Add("int " + a.Message);
        var ints = MessageAggregator<int>.Instance;
        MessageAggregator<string>.Instance.Subscribe("L4", (sender, a) => log.Add("string " + a.Message));

        ints.Subscribe("L4", h);
        // Subscribing the same handler twice registers it twice, so publishing 1 logs "int 1"
        // twice.
        ints.Subscribe("L4", h);
        ints.Publish("L4", this, new MessageArgs<int> { Message = 1 });
        // Each UnSubscribe removes one registration. After the first one, 2 is logged once; after
        // the second, 3 is not logged.
        ints.UnSubscribe("L4", h);
        ints.Publish("L4", this, new MessageArgs<int> { Message = 2 });
        ints.UnSubscribe("L4", h);
        ints.Publish("L4", this, new MessageArgs<int> { Message = 3 });
        MessageAggregator<string>.Instance.Publish("L4", this, new MessageArgs<string> { Message = "s" });
        // Destroy drops the name entirely, so "gone" never reaches the string subscriber.
        MessageAggregator<string>.Instance.Destroy("L4");
        MessageAggregator<string>.Instance.Publish("L4", this, new MessageArgs<string> { Message = "gone" });

        Assert.Equal(new[] { "int 1", "int 1", "int 2", "string s" }, log);
    }

    [Fact]
    public void L5_Bindable_NotifiesOnlyOnChangeWithTheNewValueStored()
    {
        var log = new List<string>();
        var plain = new Bindable<string>();
        // The handler reads Value while running, which shows that the new value is stored before
        // the event fires.
        plain.onValueChanged += (o, n) => log.Add(o + ">" + n + "=" + plain.Value);
        // Trace: null to "a" logs ">a=a", since null prints as empty. Repeating "a" logs nothing.
        // Then "a" to null logs "a>=", and a second null logs nothing.
        plain.Value = "a";
        plain.Value = "a";
        plain.Value = null;
        plain.Value = null;
        // A second Bindable from Selmerio.mvvm, named with its full namespace to tell it apart
        // from the one above.
        var mvvm = new Selmerio.mvvm.Bindable<int>();
        mvvm.onValueChanged += (o, n) => log.Add(o + ">" + n + "=" + mvvm.Value);
        // Setting 0 over the default 0 counts as no change. 5 logs "0>5=5", and setting 5 again is
        // silent.
        mvvm.Value = 0;
        mvvm.Value = 5;
        mvvm.Value = 5;

        Assert.Equal(new[] { ">a=a", "a>=", "0>5=5" }, log);
    }

    [Fact]
    public void L6_MessageBox_ShowsStyleAndTextHidesOnTimeAndRunsRevealHideCallbacks()
    {
        Reset();
        ExperienceSceneBuilder.RegisterPrefabs();
        // Clears the UI cache so that the message box is built fresh under the UI manager's
        // canvas.
        SingletonByClass<SelmerioUI>.instance.clearOnScene(); // as the loading scene does before scene 3
        JinRongExperienceManager m = Manager();

        // The arguments are the text, the mode that shows the background, icon and text, the
        // scale, font size 24, and hide after 2 seconds.
        m.Message_show("正在加载模型", SelmerioMessgeBoxMode.Background_LoadingIcon_Text, Vector3.one, 24, 2);
        var box = UnityEngine.Object.FindObjectOfType<SelmerioMessgeBox>();
        Assert.Same(m._jinRongExperienceUIManager.transform, box.transform.parent);
        Assert.True(box.isReveal && box.gameObject.activeSelf);
        Assert.Equal("正在加载模型", box.transform.Find("Text").GetComponent<Text>().text);
        Assert.Equal(24, box.transform.Find("Text").GetComponent<Text>().fontSize);
        Assert.All(new[] { "Background", "LoadingIcon", "Text" }, c => Assert.True(box.transform.Find(c).gameObject.activeSelf));
        // At 1.9 seconds the box is still shown. By 2.1 seconds it is hidden and its GameObject is
        // inactive.
        Engine.Run(1.9f);
        Assert.True(box.isReveal);
        Engine.Run(0.2f);
        Assert.False(box.isReveal || box.gameObject.activeSelf);

        // Without a hide time the box stays until hidden by its text (or with none).
        m.Message_show("正在加载材质", SelmerioMessgeBoxMode.Background_LoadingIcon_Text, Vector3.one);
        // Hiding with a text other than the one now shown does nothing, so the box is still up
        // after 5 seconds.
        m.MessgeBox_hide("正在加载模型");
        Engine.Run(5f);
        Assert.True(box.isReveal);
        // Hiding with the text now shown takes effect at once, without a frame.
        m.MessgeBox_hide("正在加载材质");
        Assert.False(box.isReveal);

        var log = new List<string>();
        // Both callbacks run synchronously. Reveal's runs after the content is revealed, and
        // Hide's runs while the GameObject is still active.
        box.Reveal(() => log.Add("revealed " + box.content.isRevealed));
        box.Hide(() => log.Add("hidden " + box.gameObject.activeSelf));
        Assert.Equal(new[] { "revealed True", "hidden True" }, log);
        Assert.False(box.content.isRevealed);
        // After Hide the box's CanvasGroup is fully transparent.
        Assert.Equal(0f, box.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void L7_SelmerioTime_RunsDelayedCallbacksOneTimerPerTagAndCloses()
    {
        Reset();
        var log = new List<string>();
        var time = new SelmerioTime();
        // Trace: "plain" fires at 1 second. Tag "t" is set for 0.5 seconds, then replaced by a
        // 1.5-second timer, so "replaced" never runs. Tag "c" is closed before it fires.
        time.timer(1f, () => log.Add("plain"));
        time.timer(0.5f, () => log.Add("replaced"), tag: "t");
        time.timer(1.5f, () => log.Add("tagged"), tag: "t");
        time.timer(0.5f, () => log.Add("closed"), tag: "c");
        time.close(tag: "c");
        // A zero delay runs the callback synchronously, inside the timer call.
        time.timer(0f, () => log.Add("at once"), tag: "c");
        Assert.Equal(new[] { "at once" }, log);

        // After 0.9 seconds nothing is due. After 1.1 seconds "plain" has fired, and after 1.6
        // seconds "tagged" has.
        Engine.Run(0.9f);
        Assert.Equal(new[] { "at once" }, log);
        Engine.Run(0.2f);
        Assert.Equal(new[] { "at once", "plain" }, log);
        Engine.Run(0.5f);
        Assert.Equal(new[] { "at once", "plain", "tagged" }, log);
    }

    [Fact]
    public void L8_SelmerioFramework_DispatchesEachFrameClearsManagersAndKeepsOneInstance()
    {
        Reset();
        var log = new List<string>();
        Action update = () => log.Add("update"), late = () => log.Add("late"), fixedUpdate = () => log.Add("fixed");
        // The instance is created on first access, on a GameObject with the name asserted below.
        SelmerioFramework framework = SelmerioFramework.instance;
        try
        {
            Assert.Equal("SelmerioFramework_DontDestroyOnLoad", framework.name);
            Assert.Same(framework, SelmerioFramework.instance);
            // A second SelmerioFramework component is destroyed within a frame, and the first
            // instance stays the one returned.
            var second = new GameObject("second").AddComponent<SelmerioFramework>();
            Engine.Frame();
            Assert.True(second == null);
            Assert.Same(framework, SelmerioFramework.instance);

            SelmerioFramework.DispatcherToUpdate.onDispatch += update;
            SelmerioFramework.DispatcherToLateUpdate.onDispatch += late;
            SelmerioFramework.DispatcherToFixedUpdate.onDispatch += fixedUpdate;
            Engine.Frame();
            // In a single frame the dispatchers fire in the order fixed, update, late.
            Assert.Equal(new[] { "fixed", "update", "late" }, log);

            new GameObject("spinner").AddComponent<UILoading>();
            SingletonByClass<SelmerioUI>.instance.SelmerioUI_load<UILoading>();
            // The framework's clearOnScene also empties the SelmerioUI cache.
            framework.clearOnScene();
            Assert.False(SingletonByClass<SelmerioUI>.instance.SelmerioUI_has<UILoading>());
        }
        finally
        {
            // The dispatchers are reached through the type, not the instance, so the handlers are
            // removed in finally to keep them from firing in later tests.
            SelmerioFramework.DispatcherToUpdate.onDispatch -= update;
            SelmerioFramework.DispatcherToLateUpdate.onDispatch -= late;
            SelmerioFramework.DispatcherToFixedUpdate.onDispatch -= fixedUpdate;
        }
    }

    /// <summary>
    /// An empty subclass that gives the pooling test its own component type to add.
    /// </summary>
    class Coin : PoolObject { }

    // The components: each case starts from a fresh engine.
    [Fact]
    public void L9_Components()
    {
        // A pooled object: collect activates it, release deactivates it.
        Reset();
        var coin = new GameObject("coin").AddComponent<Coin>();
        // The new GameObject starts active, so releasing first shows that the release itself
        // deactivates it.
        coin.OnRelease();
        Assert.False(coin.isUsing || coin.gameObject.activeSelf);
        coin.OnCollect();
        Assert.True(coin.isUsing && coin.gameObject.activeSelf);

        // FpsMonitor averages the frames over each second.
        Reset();
        var fps = new GameObject("fps").AddComponent<FpsMonitor>();
        // The averaged value is read from the private field "fps" by reflection.
        FieldInfo shown = typeof(FpsMonitor).GetField("fps", BindingFlags.NonPublic | BindingFlags.Instance);
        Engine.Run(0.5f);
        // The expected values, 60.0 after half a second and 30.0 after another second, depend on
        // how many frames Engine.Run advances per game second.
        Assert.Equal("fps : 60.0", "fps : " + ((float)shown.GetValue(fps)).ToString("F1"));
        Engine.Run(1f);
        Assert.Equal("fps : 30.0", "fps : " + ((float)shown.GetValue(fps)).ToString("F1"));

        // SelmerioPath's file URLs and its cache folder.
        string saved = Engine.PersistentDataPath;
        // The persistent path is pointed at a fresh temporary folder and restored in finally, so
        // other tests keep the original path.
        Engine.PersistentDataPath = Path.Combine(Path.GetTempPath(), "lib-" + Guid.NewGuid().ToString("N"));
        try
        {
            Assert.Equal("file://" + Engine.StreamingAssetsPath + "/", SelmerioPath.streamingAssetsPath);
            Assert.Equal("file://" + Engine.PersistentDataPath + "/", SelmerioPath.persistentDataPath);
            Assert.Equal(Engine.PersistentDataPath + "/selmerio_cache/", SelmerioPath.persistentDataPath_cache);
            // Reading persistentDataPath_cache is expected to create the selmerio_cache folder.
            Assert.True(Directory.Exists(Path.Combine(Engine.PersistentDataPath, "selmerio_cache")));
            Directory.Delete(Engine.PersistentDataPath, true);
        }
        finally { Engine.PersistentDataPath = saved; }

        // The loading spinner turns at its speed per game second.
        Reset();
        var spinner = new GameObject("spinner").AddComponent<UILoading>();
        Engine.Run(0.1f);
        // A rotation of -30 degrees about z after 0.1 seconds means the spinner turns at 300
        // degrees per second, in the negative direction.
        Quaternion r = spinner.transform.rotation, want = Quaternion.Euler(0, 0, -30);
        // Only z and w are compared, to three decimals, because x and y are zero for a rotation
        // about z alone.
        Assert.Equal(want.z, r.z, 3);
        Assert.Equal(want.w, r.w, 3);

        // The follow marker follows, blinks, and destroys itself later.
        Reset();
        // Builds the manager's scene objects so they exist while the marker runs.
        Manager();
        var cam = new GameObject("cam", typeof(Camera)).GetComponent<Camera>();
        cam.transform.rotation = Quaternion.Euler(0, 30, 0);
        var client = new GameObject("client");
        client.transform.position = new Vector3(1, 2, 3);
        var marker = new GameObject("marker", typeof(RawImage)).AddComponent<JinRongUIFollowManager>();
        marker.refcamera = cam;
        marker.clientObj = client;
        marker.shake = true;
        RawImage image = marker.GetComponent<RawImage>();

        Engine.Frame();
        Vector3 at = marker.transform.position;
        // The marker sits 1.1 units above the client: (1, 2, 3) becomes (1, 3.1, 3).
        Assert.Equal(new[] { 1f, 3.1f, 3f }, new[] { at.x, at.y, at.z });
        // The marker copies the camera's rotation so it faces the same way as the camera.
        Assert.Equal(cam.transform.rotation, marker.transform.rotation);
        var visible = new List<bool>();
        // With shake on, the image is toggled over these 30 frames, so both states should show up.
        for (int i = 0; i < 30; i++) { Engine.Frame(); visible.Add(image.enabled); }
        Assert.Contains(true, visible);
        Assert.Contains(false, visible);

        // The destroy coroutine is started by hand. Turning shake off before running it means the
        // image should end up disabled.
        marker.StartCoroutine(marker.LatethisUIDestroy());
        marker.shake = false;
        // The marker still exists at 4.4 seconds and is gone by 4.6, so the delay falls between
        // those two times.
        Engine.Run(4.4f);
        Assert.False(marker == null);
        Engine.Run(0.2f);
        Assert.True(marker == null);
        Assert.False(image.enabled);

        // The experience manager keeps the lightmaps and quits.
        Reset();
        JinRongExperienceManager m = Manager();
        var light = new Texture2D(4, 4) { name = "light0" };
        // A single lightmap is set up for LoadLightmaps to keep in the manager's texture2D.
        LightmapSettings.lightmaps = new[] { new LightmapData { lightmapColor = light } };
        var prefab = new GameObject("prefab").AddComponent<PrefabLightmapData>();
        var child = new GameObject("child").AddComponent<Renderer>();
        child.transform.SetParent(prefab.transform, false);
        // The renderer's lightmap index and scale-offset must be recorded in the parent's
        // PrefabLightmapData, in the matching array slots.
        child.lightmapIndex = 2;
        child.lightmapScaleOffset = new Vector4(0.5f, 0.5f, 0.25f, 0);

        m.LoadLightmaps();
        Assert.Equal(new[] { light }, m.texture2D);
        Assert.Equal(LightmapSettings.lightmapsMode, m.mode);
        Assert.Equal(new[] { child }, prefab.m_Renderers);
        Assert.Equal(new[] { 2 }, prefab.m_LightmapIndexes);
        Assert.Equal(new[] { new Vector4(0.5f, 0.5f, 0.25f, 0) }, prefab.m_LightmapScaleOffsets);

        // Out asks the engine to quit, which Engine records in QuitRequested.
        m.Out();
        Assert.True(Engine.QuitRequested);

        // The UI manager's screenshot is a PNG of the rect.
        Reset();
        JinRongExperienceUIManager ui = Manager()._jinRongExperienceUIManager;
        cam = new GameObject("cam", typeof(Camera)).GetComponent<Camera>();
        // none starts as a non-null array, so a null afterwards proves the callback ran with null.
        byte[] png = null, none = new byte[1];
        ui.Screenshot(new[] { cam }, new Rect(0, 0, 64, 32), b => png = b);
        // Passing no cameras gives a null screenshot.
        ui.Screenshot(new Camera[0], new Rect(0, 0, 64, 32), b => none = b);

        // The first four bytes are the standard PNG signature.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
        // In a PNG's IHDR chunk the width is a big-endian value at bytes 16-19 and the height at
        // 20-23. The test reads only the low two bytes of each: 64 and 32.
        Assert.Equal(64, (png[18] << 8) | png[19]);
        Assert.Equal(32, (png[22] << 8) | png[23]);
        Assert.Null(none);
        // The camera's target texture is reset to null once the capture is done.
        Assert.Null(cam.targetTexture);
    }

    [Fact]
    public void Rule_QuestionBankSplitsOnCommasAndKeepsOnlyFiveOrSixFieldEntries()
    {
        var q = new Question();
        // Entries are split on ASCII commas and their fields on "|", with spaces trimmed. The
        // first entry has five fields (a description, an answer and three choices) and the second
        // has six (four choices). "broken|A" has two fields.
        q.InitQuestion("存贷比是? | B |A.存款/贷款|B.贷款/存款|C.两者之和, LCR下限 |A|A.100%|B.80%|C.60%|D.50% ,broken|A");

        // The two-field entry is still added to the list, but none of its fields are filled.
        Assert.Equal(3, q.QuestionInfoList.Count);
        QuestionInfo three = q.QuestionInfoList[0], four = q.QuestionInfoList[1], bad = q.QuestionInfoList[2];
        Assert.Equal(new[] { "存贷比是?", "B", "C.两者之和" }, new[] { three.questionDescription, three.questionAnswer, three.questionChoosedC });
        Assert.Equal(new[] { "A.存款/贷款", "B.贷款/存款", "C.两者之和" }, three.questionchooses);
        // With only three choices, choice D stays null.
        Assert.Null(three.questionChoosedD);
        Assert.Equal(new[] { "A.100%", "B.80%", "C.60%", "D.50%" }, four.questionchooses);
        Assert.Equal("LCR下限", four.questionDescription);
        Assert.Null(bad.questionDescription);
        Assert.Empty(bad.questionchooses);
    }

    [Fact]
    public void Rule_PlotDescriptionsSplitOnFullWidthExclamationAndKeepOnlyFiveFieldEntries()
    {
        var p = new PloDescription();
        // Entries are split on the full-width "！", and the trailing one leaves an empty third
        // segment. Only the first segment has the five fields: title, incident text, date, people
        // and flow. The three-field segment and the empty one become entries whose fields stay
        // null.
        p.InitPloDescription(" 情景一|事件|2019年7月|行长|流程 ！只有|三个|字段！");

        Assert.Equal(3, p.DescriptionList.Count);
        Description first = p.DescriptionList[0];
        Assert.Equal(new[] { "情景一", "事件", "2019年7月", "行长", "流程" },
            new[] { first.Title, first.IncidentText, first.Incidentdate, first.Incidentpeople, first.flowText });
        Assert.All(p.DescriptionList.Skip(1), d => Assert.Null(d.Title ?? d.flowText));
    }
}
