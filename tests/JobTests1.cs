using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static JobTestKit;

// J1, J2 and J4-J8 (../shared/JOBS.md) played as a user plays them through the host's commands, then the rules they rest on.
public class JobTests1
{
    /// <summary>
    /// Reads activeSelf rather than activeInHierarchy, so a marker counts even while the plan bar
    /// is hidden. It returns step numbers in ascending order, for example {1, 2} once the quiz
    /// panel is reached.
    /// </summary>
    static int[] Markers() { return Enumerable.Range(1, 14).Where(i => Find("step" + i + "/marker").activeSelf).ToArray(); }

    [Fact]
    public void J1_TeacherLogin()
    {
        // The login button stays disabled until both fields hold text, which is why it still shows
        // disabled after only the account is typed.
        Start();
        Assert.Contains("Loginbtn [button disabled]", Show("LoginPanel"));
        Do("type account_InputField teacher");
        Assert.Contains("Loginbtn [button disabled]", Show("LoginPanel"));
        Do("type password_InputField 000000", "click Loginbtn");
        Assert.Contains("  Text \"密码错误\"", Show("messagetext"));
        // The error message is cleared within 3.5 s of game time, so the next check sees an empty
        // Text.
        Do("wait 3.5");
        Assert.Contains("  Text \"\"", Show("messagetext"));
        Do("type password_InputField 123456", "click Loginbtn");
        Assert.Equal("JinRongStart", Scene);
        Assert.Equal("JinRongStart", Globe.nextSceneName);
        // Two login posts are expected because the failed attempt with the wrong password reaches
        // the server as well as the successful one.
        Assert.Equal(new[] { "teacher", "teacher" }, Posts("login").Select(f => f["account"]));
        // The profile fields come from the server's login reply and are stored in PlayerPrefs
        // together with the account typed.
        Assert.Equal("王明 金融学 20210001 teacher", string.Join(" ", new[] { "full_name", "Majorname", "StudentID", "Login_account_InputField" }.Select(k => PlayerPrefs.GetString(k))));
        // With keepPrefs, the restart reuses the same prefs directory, so the saved account
        // refills the input field.
        Start(keepPrefs: true);
        Assert.Contains("account_InputField [input \"teacher\"]", Show("LoginPanel"));
    }

    [Fact]
    public void J2_ExpertEntry()
    {
        Start();
        // The expert button skips login entirely, sets specialistChoose to 1 and goes straight to
        // the start scene.
        Do("click specialistbtn");
        Assert.Equal("JinRongStart", Scene);
        Assert.Equal(1, Planrecord.specialistChoose);
        ToQuiz();
        // Submitting with nothing answered scores 0 and fails. In expert mode the fail panel
        // offers the expert button, and no request is ever posted.
        Do("click questionStart/Button");
        Assert.Contains("specialistbtn [button]", Show("disqualificationPanel"));
        Assert.Empty(Posts());
    }

    [Fact]
    public void J4_QuitFromLogin()
    {
        Start();
        Assert.False(Engine.QuitRequested);
        // QuitRequested is the engine's record of the quit the button asks for.
        Do("click Quit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void J5_StudyModule()
    {
        Start();
        TeacherLogin();
        // Right after login only the navigation panel's FristBtn is shown; the exact string also
        // pins the indentation of each nesting level.
        Assert.Equal("JinRongStart\nJinRongStart_view\n  overallnavigationPanel\n    RawImage\n      FristBtn [button]\n", Show("JinRongStart_view"));
        // FristBtn grows in: at 0.5 s its scale is still zero, and by 1.5 s it has reached one.
        Do("wait 0.5");
        Assert.Equal(Vector3.zero, Find("FristBtn").transform.localScale);
        Do("wait 1", "click FristBtn");
        Assert.Equal(Vector3.one, Find("FristBtn").transform.localScale);
        Assert.False(Active("overallnavigationPanel"));
        Assert.Contains("Toogle1 [on]", Show("ToogleScrollView"));
        Do("click rightBtn", "click rightBtn");
        Assert.Contains("Toogle3 [on]", Show("ToogleScrollView"));
        // leftBtn moves back one from the toggle just clicked, not from the one rightBtn reached,
        // so Toogle20 then left gives Toogle19.
        Do("click Toogle20", "click leftBtn");
        // Single fails if more than one toggle shows [on], so this also checks that the toggles
        // are exclusive.
        Assert.Equal("Toogle19", Show("ToogleScrollView").Split('\n').Single(l => l.EndsWith("[on]")).Trim().Split(' ')[0]);
        Assert.Equal(new[] { 1 }, Markers());
        Do("click TestBtn");
        Assert.True(Active("TheoreticalktestPanel"));
        Assert.False(Active("TheoreticalknowledgePanel"));
        Assert.Equal(new[] { 1, 2 }, Markers());
        // Each plan step reached posts gamespeed with its step number, mode 0 and the logged-in
        // account.
        Assert.Equal(new[] { "1 0 teacher", "2 0 teacher" }, Posts("gamespeed").Select(f => f["plan"] + " " + f["mode"] + " " + f["account"]));
    }

    [Fact]
    public void J6_Quiz()
    {
        Start();
        TeacherLogin();
        ToQuiz();
        // The ten drawn questions must differ after their number prefix, so the draw never repeats
        // a question; numbering starts at "1." and no eleventh clone exists.
        string[] texts = Enumerable.Range(0, 10).Select(i => Get<Text>("question(Clone)[" + i + "]/Text").text).ToArray();
        Assert.Equal(10, texts.Select(t => t.Substring(t.IndexOf('.'))).Distinct().Count());
        Assert.Equal("1.", texts[0].Substring(0, 2));
        Assert.Null(Find("question(Clone)[10]"));
        // A wrong pick followed by the right pick on the same question leaves exactly one toggle
        // on, because the toggles share a group.
        Answer(0, false);
        Answer(0, true);
        Assert.Single(Find("question(Clone)[0]/questionToggleGroup").GetComponentsInChildren<Toggle>(), t => t.isOn);
        for (int i = 1; i < 10; i++) Answer(i, true);
        Do("click questionStart/Button");
        Assert.Contains("scoresText \"100\"\n  nextbtn [button]", Show("qualifiedPanel"));
        Assert.False(Active("disqualificationPanel"));
        Assert.Equal(100, Planrecord.topicscroce);
        Assert.Equal(10, Planrecord.truetopicnum);
    }

    [Fact]
    public void J7_ExperienceEntry()
    {
        Start();
        Do("click specialistbtn");
        PassQuiz();
        Assert.Equal(new[] { 1, 2, 3 }, Markers());
        Assert.False(Active("TheoreticalktestPanel"));
        // Clicks directly instead of calling BeginSimulation, so that a single frame can be
        // checked while the Loading scene is up and its spinner has turned.
        Get<Button>("BeginsimulateBtn").OnPointerClick(new PointerEventData(EventSystem.current));
        Engine.Frame();
        Assert.Equal("Loading", Scene);
        Assert.NotEqual(Quaternion.identity, Find("UILoading").transform.rotation);
        Engine.RunUntilIdle();
        Assert.Equal("JinRongExperience", Scene);
        Assert.Equal("JinRongExperience", Globe.nextSceneName);
    }

    [Fact]
    public void J8_ExperienceStart()
    {
        Start();
        TeacherLogin();
        PassQuiz();
        BeginSimulation();
        // The loading message box shows while the experience scene loads its model and is gone
        // once frames run idle.
        Assert.True(Active("SelmerioMessgeBox"));
        Assert.Contains("正在加载模型", Show("SelmerioMessgeBox"));
        Engine.RunUntilIdle();
        Assert.False(Active("SelmerioMessgeBox"));
        // The first period's indicators are posted once as viewdata, with an "_LDR" key in the
        // data, and expectNum counts that period.
        Assert.Contains("\"_LDR\"", Posts("viewdata").Single()["data"]);
        Assert.Equal(1, Get<JinRongExperienceManager>("JinRongExperienceManager").expectNum);
        Assert.Equal("Scene1", ExperienceScenecode._experienceScene.ToString());
        Assert.True(Active("plotdescriptionPanel"));
    }

    // Rules: each question scores once (right, wrong, right gives 10, 0, 10); 80 passes; the third failure hides
    // retry; restudy brings it back, returns to page 1 and steps the counter back; a pass keeps its right answers.
    [Fact]
    public void Quiz_ScoringAndThreeAttempts()
    {
        Start();
        TeacherLogin();
        ToQuiz();
        Answer(0, true);
        // A right answer followed by a wrong one scores 0, so each question counts only its latest
        // choice and never adds twice.
        Answer(0, false);
        Assert.Equal(0f, Service._questions.scores);
        Answer(0, true);
        for (int i = 1; i < 7; i++) Answer(i, true);
        // Question 0 plus questions 1 to 6 answered right gives 70, below the pass mark of 80.
        Assert.Equal(70f, Service._questions.scores);
        Do("click questionStart/Button");
        Assert.Contains("scoresText \"70\"\n  Panel\n    againstudybtn [button]\n    againtestbtn [button]\n", Show("disqualificationPanel"));
        // The teacher's fail panel has restudy and retest, but not the expert button.
        Assert.DoesNotContain("specialistbtn", Show("disqualificationPanel"));
        Do("click againtestbtn");
        Assert.Equal(0f, Service._questions.scores);
        // Two more failing submits bring testtime to 3, which hides retest and leaves only
        // restudy.
        Do("click questionStart/Button", "click againtestbtn", "click questionStart/Button");
        Assert.Equal(3, Service._questions.testtime);
        Assert.True(Active("againstudybtn"));
        Assert.False(Active("againtestbtn"));
        Do("click againstudybtn");
        Assert.True(Active("TheoreticalknowledgePanel"));
        Assert.True(Get<Toggle>("Toogle1").isOn);
        Assert.True(Find("againtestbtn").activeSelf);
        Assert.Equal(new[] { 1 }, Markers());
        Do("click TestBtn");
        // Eight right, one wrong and one unanswered give 80, which passes.
        for (int i = 0; i < 8; i++) Answer(i, true);
        Answer(8, false);
        Do("click questionStart/Button");
        Assert.Contains("scoresText \"80\"", Show("qualifiedPanel"));
        Do("click nextbtn");
        Assert.Equal(8, Planrecord.truetopicnum); // the right answers that the summary reads
        // The plan posts run 1, 2 for the first entry, then 1 when restudy steps back, then 2 and
        // 3 for the retest and pass.
        Assert.Equal(new[] { "1", "2", "1", "2", "3" }, Posts("gamespeed").Select(f => f["plan"]));
    }

    // Rules: the plan bar marks items 1..Allplannum and tints the last; a saved step reopens its panel.
    [Fact]
    public void PlanBar_StepCounter()
    {
        // The tint of the current step is 146, 158, 255 in 0..255 terms.
        Color current = new Color(146f / 255f, 158f / 255f, 1f);
        Start();
        // Setting Allplannum between Start and login stands in for a step saved earlier: login
        // then reopens the panel of that step.
        Planrecord.Allplannum = 2;
        TeacherLogin();
        Assert.True(Active("TheoreticalktestPanel") && Active("planPanel") && !Active("overallnavigationPanel"));
        // Indices 0 to 10 are probed, so the count of 10 also shows that no eleventh question
        // exists.
        Assert.Equal(10, Enumerable.Range(0, 11).Count(i => Active("question(Clone)[" + i + "]")));
        Assert.Equal(new[] { 1, 2 }, Markers());
        Assert.True(Get<Image>("step2/marker").color == current);
        Assert.True(Get<Image>("step1/marker").color == Color.white);
        Assert.Equal(new[] { "2" }, Posts("gamespeed").Select(f => f["plan"]));
        Start();
        Planrecord.Allplannum = 1;
        TeacherLogin();
        Assert.True(Active("ToogleScrollView"));
        Assert.Equal(new[] { 1 }, Markers());
        Assert.Equal(new[] { "1" }, Posts("gamespeed").Select(f => f["plan"]));
        Start();
        Do("click specialistbtn");
        // The expert starts at step 0 with no markers, and reaches step 3 after the quiz without
        // posting gamespeed.
        Assert.Equal(0, Planrecord.Allplannum);
        Assert.True(Active("overallnavigationPanel"));
        Assert.Empty(Markers());
        PassQuiz();
        Assert.Equal(3, Planrecord.Allplannum);
        Assert.Equal(new[] { 1, 2, 3 }, Markers());
        Assert.Empty(Posts("gamespeed"));
    }
}
