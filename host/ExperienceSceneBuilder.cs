using System;
using System.Linq;
using Selmerio.ui;
using UnityEngine;
using UnityEngine.UI;
using XCharts;

// Build scene 3 "JinRongExperience" made in code, as the Unity scene holds it: "UICanvas" with the UI manager, the top menu,
// the description panel, the scene button groups and the five scenario UIs; the cameras; the animation objects (blank);
// the money and the counting machine; the manager with AudioManager. Only what the scripts look up, the references the
// Inspector sets, the Inspector's listeners and the plain data (options, rows) the scripts read.
public static partial class ExperienceSceneBuilder
{
    // Finds or makes the UI objects along `path` under `parent` (a new root when null), with RectTransforms as in Unity;
    // the last one gets `components`.
    static GameObject N(GameObject parent, string path, params Type[] components)
    {
        GameObject g = parent;
        foreach (string part in path.Split('/'))
        {
            Transform t = g == null ? null : g.transform.Find(part);
            if (t != null) { g = t.gameObject; continue; }
            var c = new GameObject(part, typeof(RectTransform));
            if (g != null) c.transform.SetParent(g.transform, false);
            g = c;
        }
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }

    static T Add<T>(GameObject parent, string path) where T : Component { return (T)N(parent, path, typeof(T)).GetComponent(typeof(T)); }
    static Button Btn(GameObject parent, string path) { return Add<Button>(parent, path); }
    static GameObject Off(GameObject g) { g.SetActive(false); return g; }

    static Text Txt(GameObject parent, string path, string text = "")
    {
        Text t = Add<Text>(parent, path);
        t.text = text;
        return t;
    }

    // A dropdown with its caption ("Label") and options; the caption shows option 0.
    static Dropdown Drop(GameObject parent, string path, params string[] options)
    {
        Dropdown d = Add<Dropdown>(parent, path);
        d.captionText = Txt(d.gameObject, "Label");
        d.options = options.Select(o => new Dropdown.OptionData(o)).ToList();
        return d;
    }

    // A scene object (plain Transform) at x on the stage, inactive unless said; the cameras look at the stage from z = -10.
    static GameObject W(GameObject parent, string name, float x = 0, bool active = false, params Type[] components)
    {
        var g = new GameObject(name, components);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.transform.position = new Vector3(x, 0, 0);
        g.SetActive(active);
        return g;
    }

    static Camera Cam(GameObject parent, string name, bool active = true)
    {
        Camera c = W(parent, name, 0, active, typeof(Camera)).GetComponent<Camera>();
        c.transform.position = new Vector3(0, 0, -10);
        return c;
    }

    static GameObject Anim(GameObject parent, string name) { return W(parent, name); }

    // A scenario's animation objects Animators0-3 (blank), under a stage root of their own.
    static GameObject[] Anims(string root)
    {
        GameObject anims = W(null, root, 0, true);
        return Enumerable.Range(0, 4).Select(i => Anim(anims, "Animators" + i)).ToArray();
    }

    // A scenario's dialogue: two speakers' panels, each with its portrait and the texts named.
    static void Dialogue(GameObject scenario, params string[] texts)
    {
        for (int k = 1; k <= 2; k++)
        {
            N(scenario, "TelltalkPanel/Tellpanel" + k + "/ImageMask/TouImage", typeof(RawImage));
            foreach (string t in texts) Txt(scenario, "TelltalkPanel/Tellpanel" + k + "/" + t);
        }
    }

    public static void RegisterPrefabs()
    {
        // The message box that JinRongExperienceManager.Message_show loads through SelmerioUI, from the orientation
        // folder that SelmerioUI's forced portrait mode reads.
        Engine.RegisterPrefab("Vertical/SelmerioMessgeBox", () =>
        {
            GameObject box = N(null, "SelmerioMessgeBox", typeof(CanvasGroup), typeof(SelmerioMessgeBox));
            N(box, "Background", typeof(Image));
            N(box, "LoadingIcon", typeof(Image), typeof(UILoading));
            Txt(box, "Text");
            return box;
        });
    }

    public static void Build()
    {
        // Created first: Start runs in hierarchy order, and the manager's Start needs the UIs' Starts done.
        GameObject canvas = N(null, "UICanvas", typeof(JinRongExperienceUIManager));
        var ui = canvas.GetComponent<JinRongExperienceUIManager>();

        // Top menu: the plan bar (one item a step, its marker as child 1), the description button, the scene title.
        GameObject plan = Scenes.Scroll(N(canvas, "Topmenu/planPanel"), "ScrollView");
        for (int i = 1; i <= 14; i++)
        {
            GameObject item = N(plan, "step" + i);
            Txt(item, "Text", i.ToString());
            N(item, "marker", typeof(RawImage));
        }
        Btn(canvas, "Topmenu/descriptionBtn");
        Txt(canvas, "Topmenu/SceneTitleImage/SceneTitle");

        // The description panel opens and closes by its scale.
        GameObject desc = N(canvas, "plotdescriptionPanel");
        desc.transform.localScale = Vector3.zero;
        Btn(desc, "RawImage/Closebtn");
        foreach (string t in new[] { "incidentText", "incidentdate", "incidentpeople", "flowText" }) Txt(desc, "RawImage/" + t);

        GameObject menu = N(canvas, "AllSceneBtnmenuPanel");
        foreach (string b in new[] { "Scene1BtnGroup/Button1", "Scene1BtnGroup/Button2", "Scene1BtnGroup/Button3", "Scene2BtnGroup/Button1", "Scene2BtnGroup/Button2" })
            Btn(menu, b);
        N(menu, "Scene3BtnGroup");
        N(menu, "Scene4BtnGroup");

        ui._jinRongScenarioOneUI = ScenarioOne(canvas);
        ui._jinRongScenarioTwoUI = ScenarioTwo(canvas);
        ui._jInRongScenarioThirdUI = ScenarioThird(canvas);
        ui._jinRongScenarioFourUI = ScenarioFour(canvas);
        ui._jinRongScenarioFiveUI = ScenarioFive(canvas);

        ui.UICamera = Cam(null, "UICamera");
        foreach (string c in new[] { "ScenarioOneDefultCamera", "ScenarioTwoDefultCamera", "ScenarioFour1DefultCamera" }) Cam(null, c);
        FourStage(ui._jinRongScenarioFourUI, Cam(null, "ScenarioFour2DefultCamera"));

        // The manager with its AudioManager; the clips are blank (scenario two's lines 0-4, scenario four's 0-10).
        GameObject m = W(null, "JinRongExperienceManager", 0, true, typeof(JinRongExperienceManager), typeof(AudioSource), typeof(AudioManager));
        var audio = m.GetComponent<AudioManager>();
        for (int i = 0; i < 5; i++) audio.ScenarioTwoAudios.Add(AudioClip.Create("ScenarioTwo" + i, 44100, 1, 44100, false));
        for (int i = 0; i < 11; i++) audio.ScenarioFourAudios.Add(AudioClip.Create("ScenarioFour" + i, 44100, 1, 44100, false));
    }

    static readonly string[] FtpChoices = { "维持", "调高", "调低" };

    // Scenario one: intro, gauges and charts (Panel1), the liquidity report (Panel2, a scroll view), the FTP curve (Panel3).
    static JinRongScenarioOneUI ScenarioOne(GameObject canvas)
    {
        var one = Add<JinRongScenarioOneUI>(canvas, "ScenarioOneUI");
        GameObject o = one.gameObject;
        Btn(o, "Panel0/CloseBtn");
        for (int i = 1; i <= 4; i++) N(o, "Panel1/supervisePanel/RawImage" + i + "/pointer");
        Btn(o, "Panel1/supervisePanel/FTPSetBtn");
        Add<LineChart>(o, "Panel1/supervisePanel/linechart_smoothquekou");
        Add<LineChart>(o, "Panel1/supervisePanel/linechart_stackedcundaibi");

        var report = Add<SelmerioScrollRect>(o, "Panel2");
        report.viewport = (RectTransform)N(o, "Panel2/Viewport").transform;
        report.content = (RectTransform)N(o, "Panel2/Viewport/Content").transform;
        GameObject c = report.content.gameObject;
        for (int i = 1; i <= 4; i++) N(c, "TexturePanel/IndexTuPanel/Image" + i + "/pointer");
        foreach (string t in new[] { "Texttitle0", "Textmain", "TextSet" }) Txt(c, t);
        for (int i = 1; i <= 6; i++) Txt(c, "TexturePanel/text" + i);
        Add<LineChart>(c, "TexturePanel/linechart_smoothquekou");
        Add<LineChart>(c, "TexturePanel/linechart_stackedcundaibi");
        Btn(c, "SubmitPanel/Submitbtn");

        Add<LineChart>(o, "Panel3/supervisePanel/linechart_smooth");
        foreach (string d in new[] { "shortDropdown", "middleDropdown", "longDropdown" }) Drop(o, "Panel3/adjustPanel/" + d, FtpChoices);
        Btn(o, "Panel3/submitBtn");
        Btn(o, "Panel3/passPanel/passBtn");
        Btn(o, "Panel3/nopassPanel/nopassBtn");

        GameObject[] anims = Anims("ScenarioOneAnimators");
        one.Animators0 = anims[0]; one.Animators1 = anims[1]; one.Animators2 = anims[2]; one.Animators3 = anims[3];
        return one;
    }

    // Scenario two: the committee (Panel1), the dialogue (TelltalkPanel), the proposal (Panel2).
    static JinRongScenarioTwoUI ScenarioTwo(GameObject canvas)
    {
        var two = Add<JinRongScenarioTwoUI>(canvas, "ScenarioTwoUI");
        GameObject o = two.gameObject;
        Btn(o, "Panel1/CloseBtn");
        Btn(o, "Panel2/GooutBtn");
        Dialogue(o, "tellText");
        GameObject[] anims = Anims("ScenarioTwoAnimators");
        two.Animators0 = anims[0]; two.Animators1 = anims[1]; two.Animators2 = anims[2]; two.Animators3 = anims[3];
        return two;
    }
}
