/*
 * Drives a liquidity-risk assessment screen built in Unity UI. The screen has a summary panel
 * (Panel00) with four gauge needles and two XCharts line charts, plus a group of six pages (Panel0
 * to Panel5) that the trainee steps through with next, left and right buttons. Start looks up the
 * UI references by hierarchy path, wires the button listeners and hides everything.
 * StartscenarioFive then shows the summary, and SumProject opens the page group. Each forward step
 * fills the newly shown page from an Indexdata record found in the JinRongExperienceManager
 * singleton by expectNum, then passes the page name to sort, which captures the UI camera.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.EventSystems;
using LitJson;
using XCharts;
using UnityEngine.Events;

/// <summary>
/// 风险评估场景类
/// </summary>
public class JinRongScenarioFiveUI : MonoBehaviour
{
    #region 变量集合
    /// <summary>
    /// Holds the gap-chart labels and the ratio-chart months and values. Start creates a fresh
    /// instance, and StartscenarioFive replaces it with the instance held by the scenario-one UI.
    /// </summary>
    private Alldefultbasevalue _alldefultbasevalue;
    /// <summary>
    /// Record for the current expectNum, set through TryGetValue in StartscenarioFive or
    /// SumProject. It becomes null when the key is absent. Every page-filling method reads it.
    /// </summary>
    private Indexdata _indexdata;
    /// <summary>
    /// 检查项目面板
    /// </summary>
    public GameObject Panel00;
    /// <summary>
    /// Parent of Panel0 to Panel5. SumProject shows it and defultUI hides it. Panel00 is found
    /// beside it, not inside it, so the summary can be shown while the group is hidden.
    /// </summary>
    public GameObject PanelGroup;
    public Button PanelGroupOnebtn;
    public Button PanelGroupTwobtn;
    public GameObject Panel0;
    public GameObject Panel1;
    public GameObject Panel2;
    public GameObject Panel3;
    public GameObject Panel4;
    public GameObject Panel5;
    //个人姓名和学号
    public Text IDname;
    /// <summary>
    /// IDname, Majorname and StudentID are filled from PlayerPrefs by SetAdmin.
    /// </summary>
    public Text Majorname;
    public Text StudentID;
    public Text Dayname;
    /// <summary>
    ///退出系统
    /// </summary>
    public GameObject OutSystem;
    /// <summary>
    /// Close button inside OutSystem. Its listener unloads the asset bundles and leaves the scene.
    /// </summary>
    public Button OutSystembtn;
    /// <summary>
    ///  关于理论学习情况值
    /// </summary>
    public Text TheoryStudyvalue;
    /// <summary>
    /// 理论指针
    /// </summary>
    public GameObject indexpointerfx1;
    /// <summary>
    /// The indexpointerfx objects are the needles on the summary panel, and the indexpointer
    /// objects are the needles on Panel1. indexpointer_Set rotates either set of four from the same
    /// four values.
    /// </summary>
    public GameObject indexpointerfx2;
    public GameObject indexpointerfx3;
    public GameObject indexpointerfx4;
    public GameObject indexpointer1;
    public GameObject indexpointer2;
    public GameObject indexpointer3;
    public GameObject indexpointer4;
    /// <summary>
    /// 检查情况
    /// </summary>
    //缺口图表；4（流式显示）
    public XCharts.LineChart _linechart_smoothquekou0;
    /// <summary>
    /// The chart whose name ends in 0 sits on Panel00 and the other sits on Panel2.
    /// drowliquidutygap draws both from the same data, taking whichever CoordinateChart it is
    /// handed.
    /// </summary>
    public XCharts.LineChart _linechart_smoothquekou;
    public XCharts.CoordinateChart coordinatequekou0;
    public XCharts.CoordinateChart coordinatequekou;
    //流动性堆叠图表；5（滚动显示）
    public XCharts.LineChart _linechart_stacked0;
    /// <summary>
    /// This pair follows the same split, with one chart on Panel00 and one on Panel2.
    /// Loantodepositratio draws both.
    /// </summary>
    public XCharts.LineChart _linechart_stacked;
    public XCharts.CoordinateChart coordinatestacked0;
    public XCharts.CoordinateChart coordinatestacked;
    //描述
    public Text textvalue1;
    /// <summary>
    /// textvalue1 to textvalue4 sit on Panel1 and are written by liquidityreport_reset. textvalue5
    /// and textvalue6 sit on Panel2 and are written by Loananddrowliquiduty.
    /// </summary>
    public Text textvalue2;
    public Text textvalue3;
    public Text textvalue4;
    public Text textvalue5;
    public Text textvalue6;
    /// <summary>
    /// 关于FTP传导机制文本
    /// </summary>
    public Text shorttext;
    /// <summary>
    /// The three texts on Panel2 receive the short, middle and long strings copied by _Shishiset.
    /// </summary>
    public Text middletext;
    public Text longtext;
    /// <summary>
    /// 日长短期存贷款
    /// </summary>
    public GameObject datewritePanel4;
    /// <summary>
    /// datewritePanel4 on Panel3 holds deposit rows and datewritePanel5 on Panel4 holds loan rows.
    /// The number of child rows in each panel decides how many array entries are read.
    /// </summary>
    public GameObject datewritePanel5;
    /// <summary>
    /// Button on the summary panel that calls SumProject to move from the summary into the page
    /// group.
    /// </summary>
    public Button ProjectBtn;

    /// <summary>
    /// Each right button shows the next page, fills it and captures it. Each left button only swaps
    /// visibility back, so a revisited page keeps the content it was last given.
    /// </summary>
    public Button nextBtn;
    public Button leftBtn1;
    public Button rightBtn1;
    public Button leftBtn2;
    public Button rightBtn2;
    public Button leftBtn3;
    public Button rightBtn3;
    public Button leftBtn4;
    public Button rightBtn4;
    public Button leftBtn5;
    /// <summary>
    /// The three answer fields on Panel5. The update button reads them and then clears them.
    /// </summary>
    public WebGLNativeInputField webGLNativeInputField1;
    public WebGLNativeInputField webGLNativeInputField2;
    public WebGLNativeInputField webGLNativeInputField3;
    public Button updatebutton;
    /// <summary>
    /// Cap on the points drawn by drowliquidutygap. Each call overwrites it with the label count,
    /// so the starting 13 is only used before the first draw.
    /// </summary>
    private int quekouMaxnumber=13;
    /// <summary>
    /// Position in the gap label array. It is set to 0 when a draw begins and again when the cap is
    /// reached.
    /// </summary>
    private int quekouinitCount = 0;
    /// <summary>
    /// stackedMaxNumber is overwritten with the month count on each draw. stackedinitCount is not
    /// cleared at the start of a call; it returns to 0 only when it reaches the cap.
    /// </summary>
    public int stackedMaxNumber = 7;
    public int stackedinitCount = 0;
    /// <summary>
    /// Holds the last word chosen by Str, either 上升 or 下降.
    /// </summary>
    public string upordown = "";
    #endregion
    #region 固有事件模块
    // Start is called before the first frame update
    private void Start()
    {
        // Creates a value holder so _alldefultbasevalue is never null before StartscenarioFive
        // replaces it.
        _alldefultbasevalue = new Alldefultbasevalue();
        // The panel fields are looked up only when the Inspector left them empty. The references
        // from OutSystem onward are always overwritten by Find, so Inspector values for those
        // fields are ignored.
        if (Panel00 == null)
        {
            Panel00 = gameObject.transform.Find("Panel00").gameObject;
        }
        if (PanelGroup == null)
        {
            PanelGroup = gameObject.transform.Find("PanelGroup").gameObject;
        }
        if (Panel0 == null)
        {
            Panel0 = gameObject.transform.Find("PanelGroup/Panel0").gameObject;
        }
        if (Panel1 == null)
        {
            Panel1 = gameObject.transform.Find("PanelGroup/Panel1").gameObject;
        }
        if (Panel2 == null)
        {
            Panel2 = gameObject.transform.Find("PanelGroup/Panel2").gameObject;
        }
        if (Panel3 == null)
        {
            Panel3 = gameObject.transform.Find("PanelGroup/Panel3").gameObject;
        }
        if (Panel4 == null)
        {
            Panel4 = gameObject.transform.Find("PanelGroup/Panel4").gameObject;
        }
        if (Panel5 == null)
        {
            Panel5 = gameObject.transform.Find("PanelGroup/Panel5").gameObject;
        }
        // Transform.Find returns null for a missing path, so any wrong path here throws an
        // exception and stops Start before the listeners are attached.
        OutSystem = Panel5.transform.Find("OutSystem").gameObject;
        OutSystembtn = OutSystem.transform.Find("RawImage/CloseBtn").GetComponent<Button>();
        IDname = Panel0.transform.Find("Titltexeall/studentname/Text").GetComponent<Text>();
        Majorname = Panel0.transform.Find("Titltexeall/zhuanye/Text").GetComponent<Text>();
        StudentID = Panel0.transform.Find("Titltexeall/studentID/Text").GetComponent<Text>();
        Dayname = Panel0.transform.Find("Titltexeall/dayname/Text").GetComponent<Text>();
        TheoryStudyvalue = Panel1.transform.Find("childPanel1/Titlevalue").GetComponent<Text>();
        indexpointerfx1 = Panel00.transform.Find("supervisePanel/RawImage1/pointer").gameObject;
        indexpointerfx2 = Panel00.transform.Find("supervisePanel/RawImage2/pointer").gameObject;
        indexpointerfx3 = Panel00.transform.Find("supervisePanel/RawImage3/pointer").gameObject;
        indexpointerfx4 = Panel00.transform.Find("supervisePanel/RawImage4/pointer").gameObject;
        indexpointer1 = Panel1.transform.Find("childPanel2/TexturePanel/IndexTuPanel/Image1/pointer").gameObject;
        indexpointer2 = Panel1.transform.Find("childPanel2/TexturePanel/IndexTuPanel/Image2/pointer").gameObject;
        indexpointer3 = Panel1.transform.Find("childPanel2/TexturePanel/IndexTuPanel/Image3/pointer").gameObject;
        indexpointer4 = Panel1.transform.Find("childPanel2/TexturePanel/IndexTuPanel/Image4/pointer").gameObject;
        _linechart_smoothquekou0 = Panel00.transform.Find("supervisePanel/linechart_smoothquekou").GetComponent<LineChart>();
        _linechart_smoothquekou = Panel2.transform.Find("childPanel2/TexturePanel/linechart_smoothquekou").GetComponent<LineChart>();
        // GetComponentInChildren checks the LineChart's own object first and then its children,
        // returning the first CoordinateChart it meets.
        coordinatequekou0 = _linechart_smoothquekou0.GetComponentInChildren<CoordinateChart>();
        coordinatequekou= _linechart_smoothquekou.GetComponentInChildren<CoordinateChart>();

        _linechart_stacked0 = Panel00.transform.Find("supervisePanel/linechart_stackedcundaibi").GetComponent<LineChart>();
        _linechart_stacked = Panel2.transform.Find("childPanel2/TexturePanel/linechart_stackedcundaibi").GetComponent<LineChart>();
        coordinatestacked0 = _linechart_stacked0.GetComponentInChildren<CoordinateChart>();
        coordinatestacked = _linechart_stacked.GetComponentInChildren<CoordinateChart>();
        textvalue1 = Panel1.transform.Find("childPanel2/TexturePanel/text1").GetComponent<Text>();
        textvalue2 = Panel1.transform.Find("childPanel2/TexturePanel/text2").GetComponent<Text>();
        textvalue3 = Panel1.transform.Find("childPanel2/TexturePanel/text3").GetComponent<Text>();
        textvalue4 = Panel1.transform.Find("childPanel2/TexturePanel/text4").GetComponent<Text>();
        textvalue5 = Panel2.transform.Find("childPanel2/TexturePanel/text5").GetComponent<Text>();
        textvalue6 = Panel2.transform.Find("childPanel2/TexturePanel/text6").GetComponent<Text>();
        shorttext = Panel2.transform.Find("childPanel3/shorttextTexture/shorttext").GetComponent<Text>();
        middletext = Panel2.transform.Find("childPanel3/middletextTexture/middletext").GetComponent<Text>();
        longtext = Panel2.transform.Find("childPanel3/longtextTexture/longtext").GetComponent<Text>();
        datewritePanel4 = Panel3.transform.Find("childPanel4/datawritePanel").gameObject;
        datewritePanel5 = Panel4.transform.Find("childPanel5/datawritePanel").gameObject;
        ProjectBtn= Panel00.transform.Find("supervisePanel/ProjectBtn").GetComponent<Button>();
        nextBtn = Panel0.transform.Find("nextBtn").GetComponent<Button>();
        leftBtn1 = Panel1.transform.Find("leftBtn").GetComponent<Button>();
        rightBtn1 = Panel1.transform.Find("rightBtn").GetComponent<Button>();
        leftBtn2 = Panel2.transform.Find("leftBtn").GetComponent<Button>();
        rightBtn2 = Panel2.transform.Find("rightBtn").GetComponent<Button>();
        leftBtn3 = Panel3.transform.Find("leftBtn").GetComponent<Button>();
        rightBtn3 = Panel3.transform.Find("rightBtn").GetComponent<Button>();
        leftBtn4 = Panel4.transform.Find("leftBtn").GetComponent<Button>();
        rightBtn4 = Panel4.transform.Find("rightBtn").GetComponent<Button>();
        leftBtn5 = Panel5.transform.Find("leftBtn").GetComponent<Button>();
        updatebutton = Panel5.transform.Find("Button").GetComponent<Button>();
        webGLNativeInputField1 = Panel5.transform.Find("childPanel6/Title1InputFields").GetComponent<WebGLNativeInputField>();
        webGLNativeInputField2 = Panel5.transform.Find("childPanel6/Title2InputFields").GetComponent<WebGLNativeInputField>();
        webGLNativeInputField3 = Panel5.transform.Find("childPanel6/Title3InputFields").GetComponent<WebGLNativeInputField>();
        // Opens the page group from the summary panel.
        ProjectBtn.onClick.AddListener(delegate() { 
            SumProject();
        });
        // The page is made active first and then filled: Panel1's text, its four needles and its
        // liquidity text. sort is requested last, after the page content has been set.
        nextBtn.onClick.AddListener(delegate () {
            Panel0.gameObject.SetActive(false);
            Panel1.gameObject.SetActive(true);
            studyvalue();
            indexpointer_Set(indexpointer1, indexpointer2, indexpointer3, indexpointer4);
            liquidityreport_reset();
            sort(Panel1.name);
        });
        leftBtn1.onClick.AddListener(delegate () {
            Panel0.gameObject.SetActive(true);
            Panel1.gameObject.SetActive(false);
        });
        rightBtn1.onClick.AddListener(delegate () {
            Panel2.gameObject.SetActive(true);
            Panel1.gameObject.SetActive(false);
            
            // Panel2 receives the gap warning and LDR text, both charts and the FTP strings. The
            // two chart methods also draw the summary charts, but here they are given Panel2's
            // charts.
            Loananddrowliquiduty();
            drowliquidutygap(coordinatequekou);
            Loantodepositratio(coordinatestacked);
            _Shishiset();
            sort(Panel2.name);
        });
        leftBtn2.onClick.AddListener(delegate () {
            Panel2.gameObject.SetActive(false);
            Panel1.gameObject.SetActive(true);
        });
        // Fills the deposit table on Panel3 before capturing it.
        rightBtn2.onClick.AddListener(delegate () {
            Panel3.gameObject.SetActive(true);
            Panel2.gameObject.SetActive(false);
            _alldepositidataSet();
            sort(Panel3.name);
        });
        leftBtn3.onClick.AddListener(delegate () {
            Panel3.gameObject.SetActive(false);
            Panel2.gameObject.SetActive(true);
        });
        // Fills the loan table on Panel4 before capturing it.
        rightBtn3.onClick.AddListener(delegate () {
            Panel4.gameObject.SetActive(true);
            Panel3.gameObject.SetActive(false);
            _allloandateSet();
            sort(Panel4.name);
        });
        leftBtn4.onClick.AddListener(delegate () {
            Panel4.gameObject.SetActive(false);
            Panel3.gameObject.SetActive(true);
        });
        // Panel5 has nothing to fill, so only the capture runs.
        rightBtn4.onClick.AddListener(delegate () {
            Panel5.gameObject.SetActive(true);
            Panel4.gameObject.SetActive(false);
            sort(Panel5.name);
        });
        leftBtn5.onClick.AddListener(delegate () {
            Panel5.gameObject.SetActive(false);
            Panel4.gameObject.SetActive(true);
        });
        // The capture is requested before OutSystem is shown. The three answers are posted only
        // when specialistChoose is 0, but OutSystem appears and the fields are cleared for every
        // value.
        updatebutton.onClick.AddListener(delegate () {

            sort(Panel5.name);
            OutSystem.gameObject.SetActive(true);
            if (Planrecord.specialistChoose == 0)
            {
                StartCoroutine(SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongServiceManager.Summarize_post(webGLNativeInputField1.text, webGLNativeInputField2.text, webGLNativeInputField3.text));
            }
            // The fields are cleared only after Summarize_post has read them above, so the text
            // sent is what the trainee typed.
            panel6InputFielddefult();
            
        });

        // Unload(false) releases the bundles but keeps the assets already loaded from them. The
        // plan counter is reset, and the score and progress posts run only for specialistChoose 0
        // or 2.
        OutSystembtn.onClick.AddListener(delegate () {
            SingletonByMonoBehaviour<JinRongExperienceManager>.instance.abmodel.Unload(false);
            SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ABss.Unload(false);
            Planrecord.Allplannum = 0;
            if(Planrecord.specialistChoose==0 || Planrecord.specialistChoose == 2)
            {
                StartCoroutine(SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongServiceManager.Scoreset());
                StartCoroutine(SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongServiceManager.Gamespeed_Post());
            }
            // Globe.nextSceneName is set before the asynchronous load of build index 1 begins.
            Globe.nextSceneName = "JingRoLogin";
            SceneManager.LoadSceneAsync(1);
        });
        // Runs last so every panel starts hidden until StartscenarioFive or SumProject shows one.
        defultUI();
    }
    /// <summary>
    /// Hides the summary, all six pages, OutSystem and their parent group.
    /// </summary>
    public void defultUI()
    {
        Panel00.gameObject.SetActive(false);
        Panel0.gameObject.SetActive(false);
        Panel1.gameObject.SetActive(false);
        Panel2.gameObject.SetActive(false);
        Panel3.gameObject.SetActive(false);
        Panel4.gameObject.SetActive(false);
        Panel5.gameObject.SetActive(false);
        OutSystem.gameObject.SetActive(false);
        PanelGroup.gameObject.SetActive(false);
    }
    /// <summary>
    /// Empties the three answer fields so the next visit to Panel5 starts blank.
    /// </summary>
    public void panel6InputFielddefult()
    {
        webGLNativeInputField1.text = string.Empty;
        webGLNativeInputField2.text = string.Empty;
        webGLNativeInputField3.text = string.Empty;
    }
    /// <summary>
    /// Shows the summary panel. Allplannum is raised only while it is 12 or less, so this method
    /// can lift it to 13 at most. For example, 12 becomes 13, and a later SumProject, which checks
    /// against 13, can make it 14.
    /// </summary>
    public void StartscenarioFive()
    {
        if(Planrecord.Allplannum <= 12)
        {
           Planrecord.Allplannum = Planrecord.Allplannum+1;
        }
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioFour1DefultCamera.gameObject.SetActive(false);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioFour2DefultCamera.gameObject.SetActive(true);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.set_planGound();
        // The record is refreshed on every call here. SumProject looks it up only when it is still
        // null, so a summary shown earlier fixes which record the pages use.
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance.AllDataDictionary.TryGetValue(SingletonByMonoBehaviour<JinRongExperienceManager>.instance.expectNum,out _indexdata);
        // Takes the shared defaults from the scenario-one UI. The chart labels and months drawn
        // next come from this object.
        _alldefultbasevalue = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager._jinRongScenarioOneUI._alldefultbasevalue;
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioFour2DefultCamera.gameObject.SetActive(true);
        Panel00.gameObject.SetActive(true);
        // The summary needles and charts read the manager's _indexdata, not this class's
        // _indexdata field.
        indexpointer_Set(indexpointerfx1, indexpointerfx2, indexpointerfx3, indexpointerfx4);
        drowliquidutygap(coordinatequekou0);
        Loantodepositratio(coordinatestacked0);
    }
    /// <summary>
    /// Switches from the summary to the first page of the group, fills in the trainee's details and
    /// captures Panel0.
    /// </summary>
    public void SumProject()
    {
        if (Planrecord.Allplannum <= 13)
        {
            Planrecord.Allplannum = Planrecord.Allplannum + 1;
        }
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioFour1DefultCamera.gameObject.SetActive(false);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioFour2DefultCamera.gameObject.SetActive(true);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.set_planGound();
        // The record is looked up only when StartscenarioFive has not already set it.
        if (_indexdata == null)
        {
            SingletonByMonoBehaviour<JinRongExperienceManager>.instance.AllDataDictionary.TryGetValue(SingletonByMonoBehaviour<JinRongExperienceManager>.instance.expectNum, out _indexdata);
        }
        Panel00.gameObject.SetActive(false);
        PanelGroup.gameObject.SetActive(true);
        Panel0.gameObject.SetActive(true);
        // SetAdmin runs while Panel0 is active, so the capture requested next is made after the
        // name fields are set.
        SetAdmin();
        sort(Panel0.name);
    }
    /// <summary>
    /// 学生ID和姓名
    /// </summary>
    public void SetAdmin()
    {
        // PlayerPrefs.GetString returns an empty string for a missing key, so absent details show
        // as blank text.
        IDname.text = PlayerPrefs.GetString("full_name");
        Majorname.text = PlayerPrefs.GetString("Majorname");
        StudentID.text = PlayerPrefs.GetString("StudentID");
    }
    /// <summary>
    /// Clears the chart, then walks the manager's _liquiditygap in the dictionary's enumeration
    /// order. Each entry takes the label at the same position and adds its value to series 0. The
    /// loop breaks once every label is used, so with 15 entries and 13 labels only the first 13 are
    /// drawn. An empty label array throws an index error on the first entry.
    /// </summary>
    public void drowliquidutygap(CoordinateChart _coordinateChart)
    {
        this.quekouMaxnumber = _alldefultbasevalue.AlldefultquekouvalueArrstr.Length;
        _coordinateChart.ClearAxisData();
        _coordinateChart.series.ClearData();
        _coordinateChart.maxCacheDataNumber= _alldefultbasevalue.AlldefultquekouvalueArrstr.Length;
        quekouinitCount = 0;
        foreach (KeyValuePair<allmouth, float> keyValue in SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._liquiditygap)
        {
            // quekouinitCount starts at 0 on every call, so each chart is labelled from the first
            // label even when the gap dictionary has fewer entries than labels.
            _coordinateChart.AddXAxisData(_alldefultbasevalue.AlldefultquekouvalueArrstr[quekouinitCount],0);
            _coordinateChart.AddData(0, keyValue.Value);
            quekouinitCount++;
            if (quekouinitCount>= this.quekouMaxnumber)
            {
                quekouinitCount = 0;
                break;
            }
        }

    }
    /// <summary>
    /// For each month, adds the month label, a constant 80 to series 0, and the month's value minus
    /// 30 to series 1. Allcoordinatemouth needs at least as many entries as AllcoordinateChart.
    /// </summary>
    public void Loantodepositratio(CoordinateChart _coordinateChart)
    {
        stackedMaxNumber = _alldefultbasevalue.AllcoordinateChart.Count;
        _coordinateChart.ClearAxisData();
        _coordinateChart.series.ClearData();
        _coordinateChart.maxCacheDataNumber = _alldefultbasevalue.AllcoordinateChart.Count;
        for (int i=0;i< _alldefultbasevalue.AllcoordinateChart.Count; i++)
        {
            _coordinateChart.AddXAxisData(_alldefultbasevalue.Allcoordinatemouth[i], 0);
            // For example, a stored value of 75 puts 45 into series 1, beside the fixed 80.
            float Gap = _alldefultbasevalue.AllcoordinateChart[i]-30f;
            _coordinateChart.AddData(0, 80f);
            _coordinateChart.AddData(1,Gap);            
            // The loop runs Count times and the cap equals Count, so a call that starts at 0
            // resets the counter to 0 on its last pass.
            stackedinitCount++;
            if (stackedinitCount >= this.stackedMaxNumber)
            {
                stackedinitCount = 0;
                break;
            }
        }
    }
    /// <summary>
    /// 指针赋值
    /// </summary>
    public void indexpointer_Set(GameObject _obj1, GameObject _obj2, GameObject _obj3, GameObject _obj4)
    {
        // Each gauge value is divided by 20, then multiplied by 20 again for the Z angle, so the
        // angle equals the raw value in degrees. For example, 150 gives 7.5 and then 150 degrees.
        // Above 180 (scaled over 9), the needle stays at the top of the dial, 180 degrees.
        double VOne = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._liquiditycoverage/ 20f;
        if (VOne > 9)
        {
            _obj1.transform.rotation = Quaternion.Euler(0, 0, 180);
        }
        else if (VOne <= 9)
        {
            _obj1.transform.rotation = Quaternion.Euler(0, 0, (float)(VOne * 20));
        }
        // This is the same mapping as the first gauge. A liquidity ratio of 120 rotates the needle
        // to 120 degrees, and 200 stops it at 180.
        double VTwo = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._liquidityratio/ 20f;
        if (VTwo > 9)
        {
            _obj2.transform.rotation = Quaternion.Euler(0, 0, 180);
        }
        else if (VTwo <= 9)
        {
            _obj2.transform.rotation = Quaternion.Euler(0, 0, (float)(VTwo * 20));
        }

        // This is the same mapping as the first gauge. Values of 180 and below rotate by their own
        // number of degrees, and larger values stop the needle at 180.
        double VThere = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._liquiditymatchingrate/ 20f;
        if (VThere > 9)
        {
            _obj3.transform.rotation = Quaternion.Euler(0, 0, 180);
        }
        else if (VThere <= 9)
        {
            _obj3.transform.rotation = Quaternion.Euler(0, 0, (float)(VThere * 20));

        }
        // This is the fourth needle with the same mapping. A value of 90 gives 4.5 and rotates 90
        // degrees, while 250 gives 12.5 and stops at 180.
        double VFour = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._highqualityliquidity/ 20f;
        if (VFour > 9)
        {
            _obj4.transform.rotation = Quaternion.Euler(0, 0, 180);
        }
        else if (VFour <= 9)
        {
            _obj4.transform.rotation = Quaternion.Euler(0, 0, (float)(VFour * 20));
        }
    }

    public void studyvalue()
    {
        // The total is fixed at 10. For example, 7 correct answers shows 7 right and 3 wrong,
        // followed by the stored score.
        TheoryStudyvalue.text = "共10题，答对" + Planrecord.truetopicnum + "题" + "，答错" + (10 - Planrecord.truetopicnum) + "题。得分:" + Planrecord.topicscroce;
    }
    public void liquidityreport_reset()
    {
        float aOne = _indexdata._liquiditycoverage- _indexdata._liquiditycoveragelate;
        // The difference is shown with two decimals and no sign. For example, 130 against 125.5
        // produces a rise of 4.50%, and 125.5 against 130 a fall of 4.50%.
        textvalue1.text = "本期流动性覆盖率为" + _indexdata._liquiditycoverage + "%，较上期" +Str(aOne) + Mathf.Abs(aOne).ToString("f2")+"%";
        // These use the same format as the first line. The current rate is printed with default
        // float formatting, while the change is printed with two decimals and no sign.
        float aTwo = _indexdata._liquidityratio - _indexdata._liquidityratiolate;
        textvalue2.text = "本期流动性比例为" + _indexdata._liquidityratio + "%，较上期" +Str(aTwo)+ Mathf.Abs(aTwo).ToString("f2") + "%";
        float aThere = _indexdata._liquiditymatchingrate - _indexdata._liquiditymatchingratelate;
        textvalue3.text = "本期流动性匹配率为" +_indexdata._liquiditymatchingrate+ "%，较上期" + Str(aThere) + Mathf.Abs(aThere).ToString("f2") + "%"; 
        float aFour = _indexdata._highqualityliquidity - _indexdata._highqualityliquiditylate;
        textvalue4.text = "本期优质流动性充足率为" + _indexdata._highqualityliquidity + "%，较上期" + Str(aFour) + Mathf.Abs(aFour).ToString("f2") + "%";
    }
    public void Loananddrowliquiduty()
    {
        // Reads the field's _liquiditygap. Each value below 50000 rewrites the normal-range text,
        // and the first value of 50000 or more sets the warning and stops the loop. Values of
        // 20000 then 60000 end on the warning. An empty dictionary leaves textvalue5 unchanged.
        foreach (KeyValuePair<allmouth, float> keyValue in _indexdata._liquiditygap)
        {      
            if (keyValue.Value>= 50000)
            {
                textvalue5.text = "有某期限流动性缺口状况超过警戒范围";
                break;
            }
            else
            {
                textvalue5.text = "各期限流动性缺口状况在正常范围内";
            }
        }
        // Prints the stored LDR value as is, with a percent sign after it.
        textvalue6.text = "存贷比为" + _indexdata._LDR + "%";
    }
    /// <summary>
    /// 描述上升或下降
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private string Str(float value)
    {
        // A change of exactly zero is reported as a fall, because only a strictly positive value
        // counts as a rise. The text then shows the figure without its sign, such as a fall of 1.50.
        if (value > 0f)
        {
            upordown = "上升";
        }
        else
        {
            upordown = "下降";
        }
        return upordown;
    }
    public void _Shishiset()
    {
        // Copies the three stored strings unchanged into the Panel2 texts.
        shorttext.text = _indexdata.shortftpvalue;
        middletext.text = _indexdata.middleftpvalue;
        longtext.text = _indexdata.longftpvalue;
    }
    public void _alldepositidataSet()
    {
        // The row count comes from the panel's children. alldepositdataArr needs at least that
        // many entries, and every row needs typetext, datetext and interestText children, or Find
        // or GetComponent fails.
        for (int i = 0; i < datewritePanel4.transform.childCount; i++)
        {
            Text _typetext = datewritePanel4.transform.GetChild(i).Find("typetext").GetComponent<Text>();
            Text _datetext = datewritePanel4.transform.GetChild(i).Find("datetext").GetComponent<Text>();
            Text _interestText = datewritePanel4.transform.GetChild(i).Find("interestText").GetComponent<Text>();
            _typetext.text = _indexdata.alldepositdataArr[i].classify;
            _datetext.text = _indexdata.alldepositdataArr[i].deadline;
            _interestText.text = _indexdata.alldepositdataArr[i].interest_rate;

        }
    }
    public void _allloandateSet()
    {
        // Same row rule as the deposit table. allloandataArr needs at least childCount entries,
        // and every row needs the four named text children.
        for (int i = 0; i < datewritePanel5.transform.childCount; i++)
        {
            Text _changemoneyText = datewritePanel5.transform.GetChild(i).Find("changemoneyText").GetComponent<Text>();
            Text _moneychangetext = datewritePanel5.transform.GetChild(i).Find("moneychangetext").GetComponent<Text>();
            Text _interestText = datewritePanel5.transform.GetChild(i).Find("interestText").GetComponent<Text>();
            Text _examineText = datewritePanel5.transform.GetChild(i).Find("examineText").GetComponent<Text>();
            _changemoneyText.text = _indexdata.allloandataArr[i].Overmoney.ToString();
            _moneychangetext.text = _indexdata.allloandataArr[i].Change;
            _interestText.text = _indexdata.allloandataArr[i].interest_rate;
            _examineText.text = _indexdata.allloandataArr[i].condition;
        }
    }

    /// <summary>
    /// 阶段截图Stepscreenshot
    /// </summary>
    public void sort( string name)
    {
        // Captures a 1920 by 946 rectangle from the UI camera. The callback writes the bytes under
        // the page name only when they are not null.
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.Screenshot(new Camera[] { SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.UICamera }, new Rect(0, 0, 1920, 946),
        delegate (byte[] bytetexture)
        {
            if (bytetexture != null)
            {
                StartCoroutine(SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.Screenshot_towrite(name, bytetexture));
            }
        }, 24);
    }
    #endregion
}
#region 特殊类
/// <summary>
/// 贷款日期数据
/// </summary>
public class A_loandata
{
    /// <summary>
    /// One loan row with four strings that _allloandateSet copies into the Panel4 texts. All four
    /// start empty.
    /// </summary>
    public string Overmoney = "";
    public string Change = "";
    public string interest_rate = "";
    public string condition = "";
}
/// <summary>
/// 存款日期数据
/// </summary>
public class A_depositdata
{
    /// <summary>
    /// One deposit row that _alldepositidataSet copies into the Panel3 texts. All three strings
    /// start empty.
    /// </summary>
    public string classify = "";
    public string deadline = "";
    public string interest_rate = "";
}
/// <summary>
/// 每期金额
/// </summary>
public class Allmouthmoney
{
    /// <summary>
    /// Thirteen term amounts, from day1 up to mouth240, each starting at 0.
    /// </summary>
    public float day1 = 0;
    public float day7 = 0;
    public float mouth1 = 0;
    public float mouth3 = 0;
    public float mouth6 = 0;
    public float mouth12 = 0;
    public float mouth24 = 0;
    public float mouth36 = 0;
    public float mouth48 = 0;
    public float mouth60 = 0;
    public float mouth120 = 0;
    public float mouth180 = 0;
    public float mouth240 = 0;
}
#endregion
