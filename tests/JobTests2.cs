/*
 * Plays scene three's scenarios, and J3's path from a page address, with JobTestKit's commands.
 * The constructor sets a 0.1 s frame and a fresh temporary working directory; Dispose puts both
 * back. Enter restarts the program and loads the experience scene at a chosen plan step. One, Two,
 * Three, Briefing, ToDepositForm and ToLoanForm each play one scenario up to the point a test
 * inspects, with waits sized to the scripts' delays, and OneToFour chains them all. The tests then
 * compare Indexdata's values, chart points, texts, played clips and server posts with figures
 * traced by hand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using XCharts;
using Xunit;
using static JobTestKit;

// J3 (the platform user's way from the page address to scenario five's exit) and J9-J16 (../shared/JOBS.md), played in
// scene 3 as a user plays them through the host's commands, then the rules they rest on. Frames are 0.1 s of game time
// here (the scripts wait in game seconds, so only the number of frames changes); each test runs in a fresh working
// directory, where the summary's screenshots go.
public class JobTests2 : IDisposable
{
    /// <summary>
    /// Closing the plot description is the first step of every scenario, so each scenario helper
    /// begins with it.
    /// </summary>
    const string Close = "click plotdescriptionPanel/RawImage/Closebtn";
    /// <summary>
    /// Row path prefixes for the deposit and loan forms; the row index is appended to them, as in
    /// Loan + 3.
    /// </summary>
    const string Dep = "ScenarioFourUI/Panel2/datawritePanel/Row", Loan = "ScenarioFourUI/Panel3/Viewport/Content/datawritePanel/Row";
    /// <summary>
    /// The highest rate each of the twenty loan rows accepts, indexed by row. A row passes at
    /// exactly its cap and fails just above it.
    /// </summary>
    static readonly float[] Caps = { 0.08f, 0.075f, 0.095f, 0.08f, 0.08f, 0.07f, 0.075f, 0.08f, 0.08f, 0.08f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.06f, 0.06f, 0.06f, 0.06f, 0.065f };

    /// <summary>
    /// Captured before the constructor changes it. xUnit builds a new instance for each test, so
    /// every test gets its own directory and restores the original one.
    /// </summary>
    readonly string cwd = Environment.CurrentDirectory;
    public JobTests2()
    {
        // With 0.1 s frames, "wait 62" runs 620 frames instead of about 1860, while the scripts
        // still see the same game seconds.
        Engine.FrameTime = 0.1f;
        Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "jinrong-" + Guid.NewGuid().ToString("N"))).FullName;
    }
    /// <summary>
    /// Puts back the 1/30 s frame time and the original working directory for the tests that run
    /// afterwards.
    /// </summary>
    public void Dispose() { Engine.FrameTime = 1f / 30f; Environment.CurrentDirectory = cwd; }

    static JinRongExperienceManager M { get { return Get<JinRongExperienceManager>("JinRongExperienceManager"); } }
    static Indexdata Data { get { return M._indexdata; } }
    static string Text(string path) { return Get<Text>(path).text; }
    /// <summary>
    /// The names of the clips the manager's AudioSource played, in play order, joined with spaces.
    /// </summary>
    static string Played { get { return string.Join(" ", Get<AudioSource>("JinRongExperienceManager").played.Select(c => c.name)); } }
    static List<double> Points(string chart, int serie = 0) { return Get<LineChart>(chart).series.list[serie].yData; }
    /// <summary>
    /// For a rotation about z only, q is (0, 0, sin(θ/2), cos(θ/2)), so 2·atan2(z, w) gives θ in
    /// degrees. For example, a needle at the top has z = 1 and w = 0, giving 2·90 = 180.
    /// </summary>
    static float Z(string path) { Quaternion q = Find(path).transform.rotation; return (float)(2 * Math.Atan2(q.z, q.w) * 180 / Math.PI); }
    /// <summary>
    /// Fails the test if the engine log caught an exception or either failure marker, even when
    /// every assertion passed.
    /// </summary>
    static void Clean() { Assert.DoesNotContain(Log, l => l.Contains("Exception") || l.Contains("失败")); }

    // Enters scene 3 at plan step `step` as "begin simulation" does, after the teacher's login (or as the expert).
    static void Enter(int step, bool teacher = true)
    {
        Start();
        if (teacher) TeacherLogin(); else Do("click specialistbtn");
        // Set after login so that it overrides any step the login restored.
        Planrecord.Allplannum = step;
        // nextSceneName is set before loading build index 1, and the assert below checks that the
        // run ends in the experience scene.
        Globe.nextSceneName = "JinRongExperience";
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(1);
        Engine.RunUntilIdle();
        // One more second lets the scene's start-up run before the caller looks at it.
        Do("wait 1");
        Assert.Equal("JinRongExperience", Scene);
    }

    static void One(string shortPick = "0", string longPick = "0")
    {
        // The default picks are option 0 on both dropdowns; J15 passes 1 and 2 so that the summary
        // shows the chosen directions.
        Do(Close, "wait 4.2", "click Panel0/CloseBtn", "wait 5.7", "click FTPSetBtn", "click Submitbtn",
            "pick shortDropdown " + shortPick, "pick longDropdown " + longPick, "click Panel3/submitBtn", "click passBtn", "wait 21.2");
    }
    /// <summary>
    /// The 62 s wait covers the whole committee dialogue, which J10 follows second by second.
    /// </summary>
    static void Two() { Do(Close, "wait 3.7", "click ScenarioTwoUI/Panel1/CloseBtn", "wait 62", "click GooutBtn"); }
    static void Three()
    {
        // Approves both curve panels unchanged and sends the curve, which reaches scenario four.
        Do(Close, "wait 5.7", "click Panel1/trueBtn", "click Panel1/JudgePassPanel/Gotomake/MakeBtn", "click Panel2/trueBtn",
            "click Panel2/JudgePassPanel/Gotomake/MakeBtn", "click sendBtn", "click NextBtn");
    }
    static void Briefing() { Do(Close, "wait 20.2", "click depositBtn"); }
    /// <summary>
    /// Dragging Money onto Diancaoji hides Money and, after 21.2 s, shows the deposit rows.
    /// </summary>
    static void ToDepositForm() { Do(Close, "wait 12.2", "click btnImage/businessbtn", "wait 35", "drag Money Diancaoji", "wait 21.2"); }
    static void ToLoanForm() { Do(Close, "wait 15", "click btnImage/businessbtn", "wait 22.5"); }
    /// <summary>
    /// trueBtn approves the row before its rate is typed, and Gaps_DepositAndLoanSums calls the
    /// same click handlers directly.
    /// </summary>
    static void Rate(int row, string rate) { Do("click " + Loan + row + "/trueBtn", "type " + Loan + row + "/interestTextInputField " + rate); }

    // Plays scenarios one to four through to scenario five: the FTP picks given, the deposit form as it stands, every
    // loan approved at 0.05.
    static void OneToFour(string shortPick = "0", string longPick = "0")
    {
        One(shortPick, longPick);
        Two();
        Three();
        Briefing();
        ToDepositForm();
        Do("click deposittrueBtn");
        ToLoanForm();
        for (int i = 0; i < 20; i++) Rate(i, "0.05");
        Do("click approvalBtn", "click passbtn");
    }

    [Fact]
    public void J3_PlatformEntry()
    {
        // The id in the page address becomes ilabID, and a page address switches specialistChoose
        // to 2, the platform mode.
        Start("http://127.0.0.1/jinrong/index.html?id=42");
        Assert.Equal("JinRongStart", Scene);
        Assert.Equal("42 2", Planrecord.ilabID + " " + Planrecord.specialistChoose);
        ToQuiz();
        Do("click questionStart/Button", "click disqualificationPanel/specialistbtn");
        BeginSimulation();
        Do("wait 1");
        OneToFour();
        Do("click ProjectBtn", "click Panel0/nextBtn", "click Panel1/rightBtn", "click Panel2/rightBtn", "click Panel3/rightBtn",
            "click Panel4/rightBtn", "click Panel5/Button", "click OutSystem/RawImage/CloseBtn");
        // In platform mode the exit posts one score with the platform id and mode 2.
        Assert.Equal("42 2", Posts("score").Select(f => f["id"] + " " + f["mode"]).Single());
        Clean();
    }

    [Fact]
    public void J9_ScenarioOneFtpPricing()
    {
        Enter(3);
        Assert.Equal("Scene1", ExperienceScenecode._experienceScene.ToString());
        Assert.Equal(Vector3.one, Find("plotdescriptionPanel").transform.localScale);
        Do(Close, "wait 0.5");
        // The plot panel shrinks to scale zero within 0.5 s of being closed.
        Assert.Equal(Vector3.zero, Find("plotdescriptionPanel").transform.localScale);
        Do("wait 3.7");
        Assert.True(Active("ScenarioOneUI/Panel0"));
        Do("click Panel0/CloseBtn", "wait 5.7");
        Assert.True(Active("ScenarioOneUI/Panel1") && Active("Scene1BtnGroup/Button1") && !Active("Scene1BtnGroup/Button2"));
        // The dial needle's angle in degrees equals the liquidity ratio, to two decimal places.
        Assert.Equal(Data._liquidityratio, Z("ScenarioOneUI/Panel1/supervisePanel/RawImage2/pointer"), 2);
        // The gap chart shows _liquiditygap's values in the dictionary's order.
        Assert.Equal(Data._liquiditygap.Values.Select(v => (double)v), Points("Panel1/supervisePanel/linechart_smoothquekou"));
        Assert.Equal(40, Points("Panel1/supervisePanel/linechart_stackedcundaibi", 1).Last(), 3);
        Do("click FTPSetBtn");
        Assert.Equal("报告时间:2019年8月", Text("Texttitle0"));
        Assert.Contains("全行各项存款500000.00万元，较上期上升20000.00万元，增幅4.17%。各项贷款350000.00万，较上期上升10000.00万元，增幅2.94%，", Text("TextSet"));
        Assert.Equal("存贷比为70%", Text("TexturePanel/text6"));
        Do("click Submitbtn");
        Assert.Equal(14, Points("Panel3/supervisePanel/linechart_smooth").Count);
        // Only short and long are picked, as index 1 and index 2; middle keeps its default. The
        // pass panel is at full scale 0.6 s after submitting.
        Do("pick shortDropdown 1", "pick longDropdown 2", "click Panel3/submitBtn", "wait 0.6");
        Assert.Equal(Vector3.one, Find("passPanel").transform.localScale);
        Do("click passBtn");
        Assert.Equal("调高 维持 调低", string.Join(" ", new[] { "short", "middle", "long" }.Select(k => Posts("ftpdata").Single()[k])));
        Do("wait 21.2");
        Assert.Equal("Scene2", ExperienceScenecode._experienceScene.ToString());
        // Entering at step 3 and finishing scenario one posts step 3, then step 4.
        Assert.Equal(new[] { "3", "4" }, Posts("gamespeed").Select(f => f["plan"]));
        Clean();
    }

    [Fact]
    public void J10_ScenarioTwoCommittee()
    {
        Enter(4);
        Do(Close, "wait 3.7", "click ScenarioTwoUI/Panel1/CloseBtn");
        var lines = new List<string>();
        // Samples once per second and keeps whichever tell panel is active, skipping a line equal
        // to the one before. Only the first six characters are compared, which pins the order of
        // the five speeches.
        for (int t = 0; t < 62; t++)
        {
            Do("wait 1");
            string line = new[] { 1, 2 }.Select(k => "ScenarioTwoUI/TelltalkPanel/Tellpanel" + k).Where(Active).Select(p => Text(p + "/tellText")).FirstOrDefault();
            if (line != null && (lines.Count == 0 || lines.Last() != line)) lines.Add(line);
        }
        Assert.Equal(new[] { "王主任，这是", "这么严重，处", "王主任，咱们", "好的，我同其", "好的王主任。" }, lines.Select(l => l.Substring(0, 6)));
        Assert.Equal("ScenarioTwo0 ScenarioTwo1 ScenarioTwo2 ScenarioTwo3 ScenarioTwo4", Played);
        Assert.True(Active("ScenarioTwoUI/Panel2/GooutBtn") && Active("Scene2BtnGroup"));
        Do("click GooutBtn");
        Assert.Equal("Scene3", ExperienceScenecode._experienceScene.ToString());
        Assert.Equal(5, Planrecord.Allplannum);
        Clean();
    }

    [Fact]
    public void J11_ScenarioThreeYieldCurve()
    {
        Enter(5);
        Do(Close, "wait 5.7", "pick valueDropdownPanel/Row0/Dropdown 2", "pick valueDropdownPanel/Row7/Dropdown 2", "pick valueDropdownPanel/Row9/Dropdown 1");
        Assert.Equal("0.016420 0.031560 0.037146", string.Join(" ", new[] { 0, 7, 9 }.Select(i => Text("valueDropdownPanel/Row" + i + "/valuetex"))));
        Do("click Panel1/trueBtn", "click Panel1/JudgePassPanel/Gotomake/MakeBtn");
        Assert.Equal("0.01642", Text("valuePanel/Row0/defultvalue"));
        // Two adds on row 0 give an offset of 0.002, so each add steps 0.001: 0.01642 + 0.002 =
        // 0.01842.
        Do("click valuePanel/Row0/Panel/addBtn", "click valuePanel/Row0/Panel/addBtn", "click valuePanel/Row13/Panel/minusBtn");
        Assert.Equal("0.002", Text("valuePanel/Row0/Panel/value"));
        Assert.Equal(0.01842, double.Parse(Text("valuePanel/Row0/value")), 6);
        // Confirming resets the offset display to 0, while the curve keeps the adjusted values as
        // percentages, for example 0.01842 × 100 = 1.842.
        Do("click Panel2/trueBtn");
        Assert.Equal("0", Text("valuePanel/Row0/Panel/value"));
        List<double> curve = Points("Panel3/linechart_smooth0");
        Assert.Equal(new[] { 1.842, 3.156, 4.4198 }, new[] { curve[0], curve[7], curve[13] }.Select(v => Math.Round(v, 4)));
        Do("click Panel2/JudgePassPanel/Gotomake/MakeBtn", "click sendBtn");
        Assert.True(Active("CurveSendSusseedPanel/RawImage/NextBtn"));
        Do("click NextBtn");
        // Sending the curve moves to the first part of scenario four, whose description names a
        // new speaker.
        Assert.Equal("Scene4to0", ExperienceScenecode._experienceScene.ToString());
        Assert.Contains("行长", Text("plotdescriptionPanel/RawImage/incidentpeople"));
        Clean();
    }

    [Fact]
    public void J12_ScenarioFourBriefing()
    {
        Enter(5);
        Three();
        Do(Close, "wait 1");
        Assert.True(Active("Panel0Text"));
        Assert.Equal("ScenarioFour0", Played);
        Do("wait 5.2");
        Assert.Equal("行长", Text("ScenarioFourUI/TelltalkPanel/Tellpanel1/Text"));
        Assert.StartsWith("目前我们银行面临着比较严重的流动性缺口", Text("ScenarioFourUI/TelltalkPanel/Tellpanel1/tellText"));
        // The deposit button appears only once the briefing is over; 14 more seconds is enough.
        Assert.False(Active("depositBtn"));
        Do("wait 14");
        Do("click depositBtn");
        Assert.Equal("Scene4to1", ExperienceScenecode._experienceScene.ToString());
        Assert.Equal(6, Planrecord.Allplannum);
        // Reaching step 6 posts gamespeed again with the new step.
        Assert.Equal("6", Posts("gamespeed").Last()["plan"]);
        Clean();
    }

    [Fact]
    public void J13_ScenarioFourDeposits()
    {
        Enter(6);
        Do(Close, "wait 12.2");
        Assert.Equal("ScenarioFour2 ScenarioFour3 ScenarioFour4", Played);
        Do("click btnImage/businessbtn", "wait 35");
        // The business button stays disabled after its click, so the deposit flow cannot be
        // started twice.
        Assert.False(Get<Button>("btnImage/businessbtn").interactable);
        Assert.True(Active("Money"));
        Do("drag Money Diancaoji");
        Assert.False(Active("Money"));
        Assert.False(Active(Dep + "0"));
        // The first row shows only after the 21.2 s wait, which is why it is checked hidden just
        // before.
        Do("wait 21.2", "pick " + Dep + "0/dateDropdown 3", "pick " + Dep + "1/typeDropdown 1");
        Assert.Contains("interestText \"0.021\"", Show(Dep + "0"));
        Assert.Contains("interestText \"0.035\"\n  typeDropdown [dropdown 1 \"活期\"]\n    Label \"活期\"\n  dateDropdown [dropdown 0 \"\" disabled]", Show(Dep + "1"));
        Do("click deposittrueBtn");
        Dictionary<string, string> post = Posts("deposit").Single();
        Assert.Equal("1750000 36650", post["deposit"] + " " + post["sources"]); // 10850 + 300000 * 0.021 + 200000 * 0.035 + 1250000 * 0.01
        JsonElement row1 = JsonDocument.Parse(post["records"]).RootElement[1];
        // A demand deposit has no term: its date dropdown is disabled and its deadline is posted
        // empty.
        Assert.Equal("活期  0.035", string.Join(" ", new[] { "classify", "deadline", "interest_rate" }.Select(k => row1.GetProperty(k).GetString())));
        Assert.Equal("Scene4to2", ExperienceScenecode._experienceScene.ToString());
        Assert.Equal(7, Planrecord.Allplannum);
        Clean();
    }

    [Fact]
    public void J14_ScenarioFourLoans()
    {
        Enter(7);
        ToLoanForm();
        Assert.Equal(20, Find("ScenarioFourUI/Panel3/Viewport/Content/datawritePanel").transform.childCount);
        Do("pick " + Loan + "0/moneychangeDropdown 1", "pick " + Loan + "1/moneychangeDropdown 2");
        Assert.Equal("2000 25000", Text(Loan + "0/changemoneyText") + " " + Text(Loan + "1/changemoneyText"));
        // Row 0's cap is 0.08, so 0.09 fails it while 0.05 passes every other row.
        for (int i = 0; i < 20; i++) Rate(i, i == 0 ? "0.09" : "0.05");
        Do("click approvalBtn");
        Assert.Equal("不通过", Text(Loan + "0/examineText"));
        // A teacher's readjustment panel has no expert skip button.
        Assert.True(Active("Panel3/readjustment") && !Active("readjustment/RawImage/zhuanjia"));
        // Retyping row 0 at exactly its cap passes the whole form in the second round.
        Do("click rebtn", "type " + Loan + "0/interestTextInputField 0.08", "click approvalBtn");
        Assert.True(Active("Panel3/pass"));
        Assert.Equal("进入末期风险", Text("passbtn/Text"));
        Do("click passbtn");
        Dictionary<string, string> post = Posts("loan").Single();
        Assert.Equal("1195000", post["loan"]);
        Assert.Equal(69810, double.Parse(post["uses"]), 0); // 10000 + 2000 * 0.08 + 25000 * 0.05 + 1168000 * 0.05
        double gap6 = JsonDocument.Parse(Posts("fluiditycycle").Single()["gap"]).RootElement.GetProperty("Defultmouth6").GetDouble();
        Assert.Equal(9400 - 2000 - 25000 - 6000, gap6);
        // Finishing scenario four computes period 2, which posts a second viewdata and brings
        // expectNum to 2.
        Assert.Equal(2, Posts("viewdata").Count);
        Assert.Equal(2, M.expectNum);
        Assert.True(Active("ScenarioFiveUI/Panel00"));
        Assert.Equal(8, Planrecord.Allplannum);
        Clean();
    }

    [Fact]
    public void J15_ScenarioFiveRiskCheckAndSummary()
    {
        Enter(3);
        OneToFour("1", "2");
        Assert.True(Active("ScenarioFiveUI/Panel00"));
        Assert.Equal(Data._liquidityratio, Z("Panel00/supervisePanel/RawImage2/pointer"), 2);
        // The gap chart has one point for each of the 13 term buckets.
        Assert.Equal(13, Points("Panel00/supervisePanel/linechart_smoothquekou").Count);
        Do("click ProjectBtn");
        Assert.Equal("王明 金融学 20210001", string.Join(" ", new[] { "studentname", "zhuanye", "studentID" }.Select(t => Text("Titltexeall/" + t + "/Text"))));
        Do("click Panel0/nextBtn");
        // Enter skips the quiz, so the summary reports no right answers and a score of 0.
        Assert.Equal("共10题，答对0题，答错10题。得分:0", Text("childPanel1/Titlevalue"));
        Assert.StartsWith("本期流动性比例为" + Data._liquidityratio + "%", Text("Panel1/childPanel2/TexturePanel/text2"));
        // A coverage above 180 (here 207.5) holds the needle at the top of the dial; a fall is written without its sign.
        Assert.Equal(180, Z("Panel1/childPanel2/TexturePanel/IndexTuPanel/Image1/pointer"), 2);
        Assert.EndsWith("较上期下降22.10%", Text("Panel1/childPanel2/TexturePanel/text1"));
        Do("click Panel1/rightBtn");
        Assert.Equal("调高 维持 调低", string.Join(" ", new[] { "short", "middle", "long" }.Select(t => Text(t + "textTexture/" + t + "text"))));
        Do("click Panel2/rightBtn");
        // The first deposit and loan rows keep the values deposit_Defult and loan_Defult gave
        // them, since OneToFour only approved the loans.
        Assert.Equal("整存 1个月 0.01", string.Join(" ", new[] { "typetext", "datetext", "interestText" }.Select(t => Text("childPanel4/datawritePanel/Row0/" + t))));
        Do("click Panel3/rightBtn");
        Assert.Equal("10000 不调整 0.05 通过", string.Join(" ", new[] { "changemoneyText", "moneychangetext", "interestText", "examineText" }.Select(t => Text("childPanel5/datawritePanel/Row0/" + t))));
        Do("click Panel4/rightBtn", "type Title1InputFields 缺口收窄", "type Title2InputFields 长期存款增加", "type Title3InputFields 控制贷款期限", "click Panel5/Button");
        Assert.Equal("缺口收窄 长期存款增加 控制贷款期限", string.Join(" ", new[] { 1, 2, 3 }.Select(i => Posts("summarize").Single()["title" + i])));
        foreach (string page in new[] { "Panel0", "Panel1", "Panel2", "Panel3", "Panel4", "Panel5" })
        {
            byte[] png = File.ReadAllBytes(Path.Combine(Environment.CurrentDirectory, "王明", page + ".png"));
            // In a PNG, the IHDR chunk stores width and height as big-endian integers at byte
            // offsets 16 and 20, so every page is saved at 1920 × 946, in a folder named after the
            // student.
            Assert.Equal(new[] { 1920, 946 }, new[] { 16, 20 }.Select(o => png[o] << 24 | png[o + 1] << 16 | png[o + 2] << 8 | png[o + 3]));
        }
        Do("click OutSystem/RawImage/CloseBtn");
        Assert.Equal("JingRoLogin", Scene);
        // Leaving the system posts a score of 0 and resets the plan step to 0.
        Assert.Equal("0 0", Posts("score").Single()["score"] + " " + Posts("gamespeed").Last()["plan"]);
        // In again in the same run: the loading box shows as it did the first time.
        TeacherLogin();
        PassQuiz();
        BeginSimulation();
        Assert.True(Active("SelmerioMessgeBox"));
        Clean();
    }

    [Fact]
    public void J16_TopMenu()
    {
        Enter(4);
        Assert.Equal(new[] { 1, 2, 3, 4 }, Enumerable.Range(1, 14).Where(i => Find("Topmenu/planPanel/ScrollView/Viewport/Content/step" + i + "/marker").activeSelf));
        // Only step 4, the current one, carries the tint; the steps before it show plain markers.
        Assert.EndsWith("step3\n            Text \"3\"\n            marker\n          step4\n            Text \"4\"\n            marker [color 146,158,255]",
            Show("Topmenu").Split("\n          step5")[0]);
        Do(Close, "wait 0.3");
        Assert.Equal("JinRongExperience\nplotdescriptionPanel (closed)\n", Show("plotdescriptionPanel"));
        // Clearing the text first shows that descriptionBtn writes the description again, rather
        // than the text merely lingering.
        Get<Text>("RawImage/incidentText").text = "";
        Do("click Topmenu/descriptionBtn", "wait 0.6");
        Assert.Equal(Vector3.one, Find("plotdescriptionPanel").transform.localScale);
        // The text is the prefix followed by the description at index 1 of the server's list.
        Assert.Equal("工作机构：" + Get<JinRongServiceManager>("SeverManager")._plodescription.DescriptionList[1].IncidentText, Text("RawImage/incidentText"));
        Clean();
    }

    // Rules: each period's indicators from its figures (teacher mode computes period 1 at the start; the expert starts
    // from the bank's figures and computes only when a period ends, posting nothing).
    [Fact]
    public void Liquidity_Computation()
    {
        Enter(3);
        Indexdata d = Data;
        // Quality liquid assets are 120000 plus the deposits of 500000, so 620000. The net 30-day
        // outflow is 620000 − 350000 = 270000, which gives a coverage of about 229.6.
        float qla = 120000f + 500000f, liabilities = 229000f + 350000f;
        Assert.Equal(new[] { qla, qla - 350000f, qla / (qla - 350000f) * 100, 135.6f, qla / liabilities * 100, 52.4f, 10850f / 10000f * 100, 108.5f, qla / (qla - 350000f) * 100, 70f },
            new[] { d._qualityliquidassets, d._netout30flow, d._liquiditycoverage, d._liquiditycoveragelate, d._liquidityratio, d._liquidityratiolate, d._liquiditymatchingrate, d._liquiditymatchingratelate, d._highqualityliquidity, d._LDR });
        // The period's Indexdata is the same object that is stored under key 1, not a copy.
        Assert.Same(d, M.AllDataDictionary[1]);
        Assert.Equal(new Defultallmouthliquiditygap().Defultmouth240, d._liquiditygap[allmouth.mouth240]);
        Assert.Equal(13, d._liquiditygap.Count);
        Alldefultbasevalue chart = Get<JinRongScenarioOneUI>("ScenarioOneUI")._alldefultbasevalue;
        Assert.Equal("8月 70", chart.Allcoordinatemouth.Last() + " " + chart.AllcoordinateChart.Last());
        Assert.Single(Posts("viewdata"));
        // In expert mode nothing is computed at the start: expectNum stays 0 and the coverage
        // keeps the bank's 135.6.
        Enter(3, false);
        Assert.Equal(0, M.expectNum);
        Assert.Equal(135.6f, Data._liquiditycoverage);
        // With a deposit of 1000 and a loan of 800, computeAlldata gives an LDR of 800 / 1000 ×
        // 100 = 80 and assets of 120000 + 1000.
        Data._deposit = 1000f; Data._loan = 800f;
        M.computeAlldata();
        Assert.Equal(1, M.expectNum);
        Assert.Equal(80f, Data._LDR);
        Assert.Equal(120000f + 1000f, Data._qualityliquidassets);
        Assert.Empty(Posts());
    }

    // Rules: a rate passes when 0 < rate <= the row's cap; an empty rate fails; a round with a failing row opens
    // readjustment (with the expert's skip), the third opens the pass panel and later rounds do nothing; pass sums only
    // the rows that passed.
    [Fact]
    public void LoanApproval_CapsAndAttempts()
    {
        Enter(7, false);
        ToLoanForm();
        // Row 4 is left empty, row 2 sits just above its cap of 0.095, row 3 is at 0, which fails
        // 0 < rate, and every other row is exactly at its cap.
        for (int i = 0; i < 20; i++)
            if (i != 4) Rate(i, i == 2 ? "0.0951" : i == 3 ? "0" : Caps[i].ToString());
        for (int round = 1; round <= 3; round++)
        {
            // From the second round on, rebtn reopens the form before approval runs again.
            if (round > 1) Do("click rebtn");
            Do("click approvalBtn");
            Assert.Equal(round, Four().loanapprovalnum);
            Assert.Equal(round < 3, Active("Panel3/readjustment") && Active("readjustment/RawImage/zhuanjia"));
        }
        Assert.Equal("通过 通过 不通过 不通过 不通过 通过", string.Join(" ", new[] { 0, 1, 2, 3, 4, 19 }.Select(i => Text(Loan + i + "/examineText"))));
        Assert.True(Active("Panel3/pass"));
        // After the third round, approval no longer runs, so row 2 still fails even at its cap.
        Do("type " + Loan + "2/interestTextInputField 0.095", "click approvalBtn");
        Assert.Equal("不通过", Text(Loan + "2/examineText"));
        Do("click passbtn");
        // The loan total drops only by the amounts of the three failing rows.
        Assert.Equal(1228000f - 8000 - 30000 - 20000, Data._loan);
        Assert.Equal(1, M.expectNum);
        Assert.True(Active("ScenarioFiveUI/Panel00"));
        Clean();
    }

    static JinRongScenarioFourUI Four() { return Get<JinRongScenarioFourUI>("ScenarioFourUI"); }

    // Rules: every deposit row adds its amount to its term's bucket (a demand deposit to none); every passed loan takes
    // its amount from its term's; each gap is the last gap plus the period's net inflow.
    [Fact]
    public void Gaps_DepositAndLoanSums()
    {
        Enter(6, false);
        JinRongScenarioFourUI four = Four();
        // Sets the deposit rows directly. Setting a Dropdown's value fires onValueChanged, just as
        // picking an option does.
        four.deposit_Defult();
        foreach (var pick in new[] { (0, "dateDropdown", 3), (1, "typeDropdown", 1), (2, "dateDropdown", 6), (3, "dateDropdown", 2), (4, "dateDropdown", 1) })
            Get<Dropdown>(Dep + pick.Item1 + "/" + pick.Item2).value = pick.Item3;
        four.Sumdepositmoney();
        four.Panel3.SetActive(true); // as LoanOpen2 opens the form
        four.loan_Defult();
        for (int i = 0; i < 20; i++)
        {
            InputField rate = Get<InputField>(Loan + i + "/interestTextInputField");
            // Row 5 is rejected with the false button, and every other row is approved at 0.05.
            if (i == 5) four.loan_falsebtnOn_click(rate);
            else { four.loan_truebtnOn_click(rate); rate.text = "0.05"; }
        }
        four.Loaninterest_judge();
        Assert.Equal("不通过", Text(Loan + "5/examineText"));
        // A rejected row also shows its line object.
        Assert.True(Find(Loan + "5/line").activeSelf);
        four.Sumloanmoney();
        // The loan total drops by row 5's amount, 100000.
        Assert.Equal(1228000f - 100000, Data._loan);
        // Each bucket is its default gap plus the deposits maturing in that term minus the loans
        // drawn from it. For example, the third bucket is 15800 + 750000 − 7000.
        float[] want = { 8500, 12600, 15800 + 750000 - 7000, -6200 - 15000, 9400 + 100000 - 41000, 21300 + 250000 - 95000, -13500 + 300000 - 80000,
            18700, 7600 - 40000, -4800 + 150000 - 80000, 26400 - 420000, 11200 - 150000, 5300 - 200000 };
        Assert.Equal(want, Data._liquiditygap.Values);
        // The LDR is recomputed from the new loan and deposit totals.
        Assert.Equal(Data._loan / Data._deposit * 100, Data._LDR);
        Clean();
    }
}
