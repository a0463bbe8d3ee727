using System;
using UnityEngine;
using UnityEngine.UI;

// The build scenes 0-2 made in code, as the Unity scenes hold them: only the objects, components, names and
// references the scripts use, the Inspector's listeners, and blank art. Scene 3 is ExperienceSceneBuilder's.
public static class Scenes
{
    public static void RegisterAll()
    {
        Engine.RegisterScene("JingRoLogin", Login);
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("JinRongStart", Start);
        Engine.RegisterScene("JinRongExperience", ExperienceSceneBuilder.Build);
        ExperienceSceneBuilder.RegisterPrefabs();
    }

    // Makes the UI object `name` (with a RectTransform, as in Unity) under `parent` (a root when null) with the given components.
    public static GameObject Ui(GameObject parent, string name, params Type[] components)
    {
        var g = new GameObject(name, typeof(RectTransform));
        foreach (Type t in components) g.AddComponent(t);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        return g;
    }

    public static Text Label(GameObject parent, string name, string text)
    {
        Text t = Ui(parent, name, typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    // A scroll view (ScrollView/Viewport/Content) with its content and viewport set; returns the content.
    public static GameObject Scroll(GameObject parent, string name)
    {
        var sr = Ui(parent, name, typeof(SelmerioScrollRect)).GetComponent<SelmerioScrollRect>();
        GameObject view = Ui(sr.gameObject, "Viewport"), content = Ui(view, "Content");
        sr.viewport = (RectTransform)view.transform;
        sr.content = (RectTransform)content.transform;
        sr.viewport.sizeDelta = new Vector2(1200, 600);
        sr.content.sizeDelta = new Vector2(2400, 1200);
        return content;
    }

    static void Login()
    {
        new GameObject("SeverManager", typeof(JinRongServiceManager));
        GameObject p = Ui(null, "LoginPanel", typeof(LoginPanel_viewmodel), typeof(LoginPanel_view));
        Ui(p, "Quit", typeof(Button));
        Ui(p, "account_InputField", typeof(InputField));
        Ui(p, "password_InputField", typeof(InputField));
        Label(Ui(p, "messagetext"), "Text", "");
        Ui(p, "Loginbtn", typeof(Button));
        Ui(p, "specialistbtn", typeof(Button));
    }

    static void Loading()
    {
        Ui(Ui(null, "Loading", typeof(Loading)), "UILoading", typeof(UILoading));
    }

    static void Start()
    {
        GameObject v = Ui(null, "JinRongStart_view", typeof(JinRongStartUIManager));
        JinRongStartUIManager ui = v.GetComponent<JinRongStartUIManager>();
        Ui(Ui(Ui(v, "overallnavigationPanel"), "RawImage"), "FristBtn", typeof(Button));

        // Theory: RawImage's child 2, child 0 is the page strip that the start button opens; one toggle a page.
        GameObject raw = Ui(Ui(v, "TheoreticalknowledgePanel"), "RawImage");
        Ui(raw, "TestBtn", typeof(Button));
        Label(raw, "Title", "理论知识");
        GameObject group = Ui(raw, "oreticalkGroup");
        GameObject pages = Scroll(group, "ToogleScrollView");
        group.transform.GetChild(0).gameObject.SetActive(false);
        ToggleGroup tg = pages.AddComponent<ToggleGroup>();
        for (int i = 1; i <= 39; i++)
        {
            Toggle t = Ui(pages, "Toogle" + i, typeof(Toggle)).GetComponent<Toggle>();
            Label(t.gameObject, "Label", "第" + i + "页");
            t.isOn = i == 1;
            t.group = tg;
            string n = i.ToString();
            t.onValueChanged.AddListener(on => ui.toogleset(n));
        }
        Ui(group, "leftBtn", typeof(Button));
        Ui(group, "rightBtn", typeof(Button));

        // Quiz: the question template (text, toggle group, toggle template with its Label) and the submit row.
        raw = Ui(Ui(v, "TheoreticalktestPanel"), "RawImage");
        GameObject content = Scroll(Ui(raw, "QuestionPanel"), "QuestionScrollView");
        GameObject q = Ui(content, "question");
        Label(q, "Text", "");
        GameObject choice = Ui(Ui(q, "questionToggleGroup", typeof(ToggleGroup)), "Toggleprefab", typeof(Toggle));
        Ui(choice, "Background", typeof(Image));
        Label(choice, "Label", "");
        Ui(Ui(content, "questionStart"), "Button", typeof(Button));
        GameObject ok = Ui(raw, "qualifiedPanel");
        Label(ok, "scoresText", "");
        Ui(ok, "nextbtn", typeof(Button));
        GameObject bad = Ui(raw, "disqualificationPanel");
        Label(bad, "scoresText", "");
        GameObject row = Ui(bad, "Panel");
        Ui(row, "againstudybtn", typeof(Button));
        Ui(row, "againtestbtn", typeof(Button));
        Ui(bad, "specialistbtn", typeof(Button));

        Ui(Ui(Ui(v, "ExperiencescenePanel"), "RawImage"), "BeginsimulateBtn", typeof(Button));

        // The plan bar: one item a step (its name, then its marker as child 1).
        content = Scroll(Ui(v, "planPanel"), "ScrollView");
        for (int i = 1; i <= 14; i++)
        {
            GameObject item = Ui(content, "step" + i);
            Label(item, "Text", i.ToString());
            Ui(item, "marker", typeof(Image)).SetActive(false);
        }

        new GameObject("JinRongStartManager", typeof(JinRongStartManager));
    }
}
