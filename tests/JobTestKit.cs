using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Selmerio.ui;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Shared setup of the job tests: each test starts the program afresh (engine, the scripts' static state, PlayerPrefs)
// on the host's scenes, plays through Commands as a user types, and reads what the server stand-in received.
public static class JobTestKit
{
    static Server server;
    static int seen;
    static string prefs;
    public static readonly List<string> Log = new List<string>();

    // The server stand-in, in-process on a free port (started once); Engine.StreamingAssetsPath points at its copy.
    public static Server Server
    {
        get
        {
            if (server == null) server = Server.StartForGame(Path.Combine(AppContext.BaseDirectory, "StreamingAssets"));
            return server;
        }
    }

    // Starts the program as `dotnet run --project host [-- --url url]` does, on fresh PlayerPrefs unless keepPrefs.
    public static void Start(string url = "", bool keepPrefs = false)
    {
        Engine.Reset();
        Engine.StreamingAssetsPath = Server.StreamingAssetsPath;
        if (!keepPrefs || prefs == null) prefs = Path.Combine(Path.GetTempPath(), "jinrong-prefs-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(prefs);
        Engine.PersistentDataPath = prefs;
        Engine.AbsoluteURL = url;
        Log.Clear();
        Engine.Log = s => Log.Add(s);
        seen = Server.Received.Count;
        Planrecord.specialistChoose = Planrecord.Allphasenum = Planrecord.Allplannum = Planrecord.truetopicnum = Planrecord.topicscroce = 0;
        Planrecord.ilabID = "";
        Globe.nextSceneName = null;
        ExperienceScenecode._experienceScene = default;
        typeof(SingletonByClass<SelmerioUI>).GetField("selmerio_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Scenes.RegisterAll();
        SceneManager.LoadSceneAsync(0);
        Engine.RunUntilIdle();
    }

    // Runs the commands in turn; fails on a script's exception or an unknown object. Returns what they printed.
    public static string Do(params string[] commands)
    {
        string output = string.Concat(commands.Select(Commands.Run));
        Assert.DoesNotContain("Exception", output);
        Assert.DoesNotContain("no object", output);
        return output;
    }

    public static string Show(string path = null) { return Commands.Run(path == null ? "show" : "show " + path); }
    public static string Scene { get { return SceneManager.GetActiveScene().name; } }
    public static GameObject Find(string path) { return Commands.Find(path); }
    public static T Get<T>(string path) { return Find(path).GetComponent<T>(); }
    public static bool Active(string path) { GameObject g = Find(path); return g != null && g.activeInHierarchy; }

    // The requests of `route` that the server received since Start, oldest first (all routes when null).
    public static List<Dictionary<string, string>> Posts(string route = null)
    {
        return Server.Received.Skip(seen).Where(r => route == null || r.Route == route).Select(r => r.Fields).ToList();
    }

    // Logs in from the login screen as the teacher in stubs/Server/users.txt.
    public static void TeacherLogin()
    {
        Do("type account_InputField teacher", "type password_InputField 123456", "click Loginbtn");
    }

    const string Quiz = "question(Clone)[{0}]/questionToggleGroup/Toggleprefab(Clone)[{1}]";

    public static JinRongServiceManager Service { get { return Get<JinRongServiceManager>("SeverManager"); } }

    // Clicks question i's right choice (or a wrong one) of the drawn quiz.
    public static void Answer(int i, bool right)
    {
        Question q = Service._questions;
        int k = q.QuestionInfoList[q.mNumberList[i]].questionAnswer[0] - 'A';
        Do(string.Format("click " + Quiz, i, right ? k : k == 0 ? 1 : 0));
    }

    public static void ToQuiz() { Do("wait 1.5", "click FristBtn", "click TestBtn"); }
    public static void PassQuiz() { ToQuiz(); for (int i = 0; i < 10; i++) Answer(i, true); Do("click questionStart/Button", "click nextbtn"); }

    // Clicks "begin simulation" and runs frames until the experience scene is open, its loading still under way.
    public static void BeginSimulation()
    {
        Get<Button>("BeginsimulateBtn").OnPointerClick(new PointerEventData(EventSystem.current));
        for (int i = 0; i < 5 && Scene != "JinRongExperience"; i++) Engine.Frame();
    }
}
