/*
 * Drives the first banking scenario as a chain of panels. An intro animation opens Panel0. Its
 * close button plays a second animation and then shows Panel1 with gauge needles and two charts.
 * The FTP button moves to the scrollable Panel2 report, whose submit button moves on to Panel3
 * with a rate curve and three dropdowns. Confirming in the pass panel saves the dropdown choices
 * and plays two timed animations before handing over to scenario two. Setup runs from Start,
 * finding child objects by fixed paths and wiring button listeners, and figures are read from the
 * manager singleton's index data and a local default-value table.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Selmerio.ui;
using UnityEngine;
using UnityEngine.UI;
using XCharts;

public class JinRongScenarioOneUI : MonoBehaviour
{
    /// <summary>
    /// Default tables for chart labels, chart values and report month names; setup replaces it with
    /// a fresh instance.
    /// </summary>
    public Alldefultbasevalue _alldefultbasevalue;
    deadlineDropdownvalue _deadlineDropdownvalue;
    public GameObject Panel0;
    public GameObject Panel1;
    public GameObject Panel2;
    public SelmerioScrollRect Panel1ScrollRect;
    public SelmerioScrollRect Panel2ScrollRect;
    public GameObject Panel3;
    public Button Closebtn;

    public Button FTPSetBtn;
    public Button SubmitPagebtn;
    public Button SubmitFTPbtn;
    public GameObject passPanel;
    public GameObject nopassPanel;
    public Button passBtn;
    public Button nopassBtn;


    public GameObject Animators0;
    public GameObject Animators1;
    public GameObject Animators2;
    public GameObject Animators3;
    public UnityEngine.UI.Image diannaoImage;

    public LineChart _linechart_smooth;
    public CoordinateChart _coordinateChart;
    public Dropdown shortDropdown;
    public Dropdown middleDropdown;
    public Dropdown longDropdown;

    public GameObject indexpointer1;
    public GameObject indexpointer2;
    public GameObject indexpointer3;
    public GameObject indexpointer4;
    public GameObject index2pointer1;
    public GameObject index2pointer2;
    public GameObject index2pointer3;
    public GameObject index2pointer4;

    public UnityEngine.UI.Text TextTitle0;
    public UnityEngine.UI.Text TextTitle;
    public UnityEngine.UI.Text TextSet;
    public UnityEngine.UI.Text index2pointer1text;
    public UnityEngine.UI.Text index2pointer2text;
    public UnityEngine.UI.Text index2pointer3text;
    public UnityEngine.UI.Text index2pointer4text;
    public UnityEngine.UI.Text index2pointer5text;
    public UnityEngine.UI.Text index2pointer6text;

    public LineChart _linechart_smoothquekou;
    public CoordinateChart coordinateChartquekou;

    public LineChart _linechart_smoothquekou2;
    public CoordinateChart coordinateChartquekou2;
    public LineChart _linechart_stacked;
    public CoordinateChart coordinateChartstacked;
    public LineChart _linechart_stacked2;
    public CoordinateChart coordinateChartstacked2;

    /// <summary>
    /// Upper bound on the points drawn into the Panel3 curve; the loop in Alldefultbasevalues stops
    /// once this many have been added.
    /// </summary>
    int maxCacheDataNumber = 14;
    int initCount = 0;

    /// <summary>
    /// Overwritten with the label count each time drowliquiditygap runs, so the starting 13 matters
    /// only before the first draw.
    /// </summary>
    private int coordinateChartquekoumaxnumber = 13;
    int coordinateChartquekouinitCount = 0;
    /// <summary>
    /// Overwritten with the loan-to-deposit value count at the start of each Loantodepositratio
    /// call.
    /// </summary>
    private int coordinateChartmaxNumber = 7;
    int coordinateChartinitCount = 0;

    /// <summary>
    /// Scratch field written by both Str and Str1; it holds whichever word was produced last.
    /// </summary>
    public string upordown = "";

    /// <summary>
    /// Builds all references and listeners. Start calls it, and each further call would add another
    /// listener to every button, because AddListener accumulates.
    /// </summary>
    public void JinRongScenarioOneUIs()
    {
        _alldefultbasevalue = new Alldefultbasevalue();
        _deadlineDropdownvalue = new deadlineDropdownvalue();
        // Panels assigned in the Inspector are kept; otherwise they are looked up as direct
        // children by name. A missing child makes Find return null, and the .gameObject access
        // then throws.
        if (Panel0 == null)
            Panel0 = this.gameObject.transform.Find("Panel0").gameObject;
        if (Panel1 == null)
            Panel1 = this.gameObject.transform.Find("Panel1").gameObject;
        if (Panel2 == null)
            Panel2 = this.gameObject.transform.Find("Panel2").gameObject;
        if (Panel3 == null)
            Panel3 = this.gameObject.transform.Find("Panel3").gameObject;
        // Must run before the Panel2 lookups below, which all search under this scroll rect's
        // content.
        Panel2ScrollRect = Panel2.GetComponent<SelmerioScrollRect>();

        Closebtn = Panel0.transform.Find("CloseBtn").GetComponent<Button>();
        // Does nothing when Animators1 is unassigned, leaving Panel0 open. Otherwise it hides
        // Panel0 and plays Animators1, and after 5.5 seconds Animators1_Set shows Panel1; the
        // OpenImage call queued for 3.1 seconds has an empty body.
        Closebtn.onClick.AddListener(() =>
        {
            if (Animators1 != null)
            {
                Panel0.SetActive(false);
                Animators1.SetActive(true);
                Invoke("OpenImage", 3.1f);
                StartCoroutine(Animators1_Set());
            }
        });

        // The Panel1 gauge needles; indexpointer_Set rotates them from the shared index data.
        indexpointer1 = Panel1.transform.Find("supervisePanel/RawImage1/pointer").gameObject;
        indexpointer2 = Panel1.transform.Find("supervisePanel/RawImage2/pointer").gameObject;
        indexpointer3 = Panel1.transform.Find("supervisePanel/RawImage3/pointer").gameObject;
        indexpointer4 = Panel1.transform.Find("supervisePanel/RawImage4/pointer").gameObject;
        // A second set of needles inside the Panel2 report, driven by the same values as the
        // Panel1 set.
        index2pointer1 = Panel2ScrollRect.content.Find("TexturePanel/IndexTuPanel/Image1/pointer").gameObject;
        index2pointer2 = Panel2ScrollRect.content.Find("TexturePanel/IndexTuPanel/Image2/pointer").gameObject;
        index2pointer3 = Panel2ScrollRect.content.Find("TexturePanel/IndexTuPanel/Image3/pointer").gameObject;
        index2pointer4 = Panel2ScrollRect.content.Find("TexturePanel/IndexTuPanel/Image4/pointer").gameObject;

        // Report text fields, filled by Liquidityreport when the FTP button is pressed.
        TextTitle0 = Panel2ScrollRect.content.Find("Texttitle0").GetComponent<Text>();
        TextTitle = Panel2ScrollRect.content.Find("Textmain").GetComponent<Text>();
        TextSet = Panel2ScrollRect.content.Find("TextSet").GetComponent<Text>();
        index2pointer1text = Panel2ScrollRect.content.Find("TexturePanel/text1").GetComponent<Text>();
        index2pointer2text = Panel2ScrollRect.content.Find("TexturePanel/text2").GetComponent<Text>();
        index2pointer3text = Panel2ScrollRect.content.Find("TexturePanel/text3").GetComponent<Text>();
        index2pointer4text = Panel2ScrollRect.content.Find("TexturePanel/text4").GetComponent<Text>();
        index2pointer5text = Panel2ScrollRect.content.Find("TexturePanel/text5").GetComponent<Text>();
        index2pointer6text = Panel2ScrollRect.content.Find("TexturePanel/text6").GetComponent<Text>();

        FTPSetBtn = Panel1.transform.Find("supervisePanel/FTPSetBtn").GetComponent<Button>();
        // Switches from Panel1 to the Panel2 report and refreshes its needles, text and both
        // charts from current data. It then resets the content position to zero, so the report
        // opens at its start.
        FTPSetBtn.onClick.AddListener(() =>
        {
            Panel1.gameObject.SetActive(false);
            Panel2.gameObject.SetActive(true);
            SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.Scene1or5_btn2
                .gameObject.SetActive(true);
            indexpointer_Set(index2pointer1, index2pointer2, index2pointer3, index2pointer4);
            Liquidityreport();
            drowliquiditygap(coordinateChartquekou2);
            Loantodepositratio(coordinateChartstacked2);
            Panel2ScrollRect.content.localPosition = Vector2.zero;
        });
        SubmitPagebtn = Panel2.transform.Find("Viewport/Content/SubmitPanel/Submitbtn").GetComponent<Button>();
        // Moves on to Panel3 and redraws its curve from the default table; the dropdowns are not
        // touched here.
        SubmitPagebtn.onClick.AddListener(() =>
        {
            Panel2.gameObject.SetActive(false);
            Panel3.gameObject.SetActive(true);
            SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.Scene1or5_btn3
                .gameObject.SetActive(true);
            Alldefultbasevalues();
        });
        // Each chart exists twice, once on Panel1 and once in the Panel2 report. The drawing
        // methods take the CoordinateChart as a parameter, so one method serves both copies.
        _linechart_smoothquekou = Panel1.transform.Find("supervisePanel/linechart_smoothquekou").GetComponent<LineChart>();
        coordinateChartquekou = _linechart_smoothquekou.GetComponentInChildren<CoordinateChart>();
        _linechart_smoothquekou2 = Panel2ScrollRect.content.Find("TexturePanel/linechart_smoothquekou").GetComponent<LineChart>();
        coordinateChartquekou2 = _linechart_smoothquekou2.GetComponentInChildren<CoordinateChart>();
        _linechart_stacked = Panel1.transform.Find("supervisePanel/linechart_stackedcundaibi").GetComponent<LineChart>();
        coordinateChartstacked = _linechart_stacked.GetComponentInChildren<CoordinateChart>();
        _linechart_stacked2 = Panel2ScrollRect.content.Find("TexturePanel/linechart_stackedcundaibi").GetComponent<LineChart>();
        coordinateChartstacked2 = _linechart_stacked2.GetComponentInChildren<CoordinateChart>();

        _linechart_smooth = Panel3.transform.Find("supervisePanel/linechart_smooth").GetComponent<LineChart>();
        _coordinateChart = _linechart_smooth.GetComponentInChildren<CoordinateChart>();
        // ScenarioOnevalue_set stores their caption text, not their index.
        shortDropdown = Panel3.transform.Find("adjustPanel/shortDropdown").GetComponent<Dropdown>();
        middleDropdown = Panel3.transform.Find("adjustPanel/middleDropdown").GetComponent<Dropdown>();
        longDropdown = Panel3.transform.Find("adjustPanel/longDropdown").GetComponent<Dropdown>();

        SubmitFTPbtn = Panel3.transform.Find("submitBtn").GetComponent<Button>();
        // Only opens the pass panel; saving happens later, in passBtn_Onclick.
        SubmitFTPbtn.onClick.AddListener(() => { SubmitFTPbtn_Onclick(); });

        // Set_Panelfalse shrinks the result panels to zero scale, and they are shown by tweening
        // rather than by SetActive.
        passPanel = Panel3.transform.Find("passPanel").gameObject;
        passBtn = passPanel.transform.Find("passBtn").GetComponent<Button>();
        passBtn.onClick.AddListener(() => { passBtn_Onclick(); });
        nopassPanel = Panel3.transform.Find("nopassPanel").gameObject;
        nopassBtn = nopassPanel.transform.Find("nopassBtn").GetComponent<Button>();
        // Leaves every panel hidden and the scenario camera off until Start_Animator or
        // StarttoScenarioOne turns things on.
        Set_Panelfalse();
    }

    /// <summary>
    /// Redraws the Panel3 curve. It clears labels and series, caps the cache, then adds one
    /// labelled point per default value, scaled by 100; for example, a stored 0.025 is plotted as
    /// 2.5. The loop length comes from AlldefultbasevalueArrs, so AlldefultbasevalueArrstr needs at
    /// least as many entries, and at most 14 points are drawn.
    /// </summary>
    public void Alldefultbasevalues()
    {
        _coordinateChart.ClearAxisData();
        _coordinateChart.series.ClearData();
        // The cache size equals the 14-point cap, so the chart can hold every point this loop
        // adds.
        _coordinateChart.maxCacheDataNumber = maxCacheDataNumber;
        initCount = 0;
        for (int i = 0; i < _alldefultbasevalue.AlldefultbasevalueArrs.Length; i++)
        {
            _coordinateChart.AddXAxisData(_alldefultbasevalue.AlldefultbasevalueArrstr[i]);
            _coordinateChart.AddData(0, _alldefultbasevalue.AlldefultbasevalueArrs[i] * 100);
            initCount++;
            // initCount starts at 0 on every call, so a shorter array is drawn in full each time.
            if (initCount >= maxCacheDataNumber)
            {
                initCount = 0;
                break;
            }
        }
    }

    /// <summary>
    /// Plots the liquidity gap series from the shared index data on the given chart, labelling
    /// point n with label n of AlldefultquekouvalueArrstr. The stop count equals the label count.
    /// With 13 labels and 20 gap entries, only the first 13 are drawn, in the collection's
    /// enumeration order.
    /// </summary>
    public void drowliquiditygap(CoordinateChart _coorquekouChart)
    {
        coordinateChartquekoumaxnumber = _alldefultbasevalue.AlldefultquekouvalueArrstr.Length;
        _coorquekouChart.ClearAxisData();
        _coorquekouChart.series.ClearData();
        _coorquekouChart.maxCacheDataNumber = _alldefultbasevalue.AlldefultquekouvalueArrstr.Length;
        coordinateChartquekouinitCount = 0;

        foreach (var kvp in SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._liquiditygap)
        {
            // The index starts at 0 on every call, so each chart is labelled from the first label.
            _coorquekouChart.AddXAxisData(_alldefultbasevalue.AlldefultquekouvalueArrstr[coordinateChartquekouinitCount]);
            _coorquekouChart.AddData(0, kvp.Value);
            coordinateChartquekouinitCount++;
            if (coordinateChartquekouinitCount >= coordinateChartquekoumaxnumber)
            {
                coordinateChartquekouinitCount = 0;
                break;
            }
        }
    }

    /// <summary>
    /// The parameter hides the field of the same name, so the chart drawn is the one passed in,
    /// either Panel1's or Panel2's. Series 0 is a flat line at 80, and series 1 is each stored
    /// value minus 30; for example, 95 is plotted as 65. Allcoordinatemouth supplies the x labels
    /// and needs at least as many entries as AllcoordinateChart.
    /// </summary>
    public void Loantodepositratio(CoordinateChart _coordinateChart)
    {
        coordinateChartmaxNumber = _alldefultbasevalue.AllcoordinateChart.Count;

        _coordinateChart.ClearAxisData();
        _coordinateChart.series.ClearData();
        _coordinateChart.maxCacheDataNumber = _alldefultbasevalue.AllcoordinateChart.Count;

        for (int i = 0; i < _alldefultbasevalue.AllcoordinateChart.Count; i++)
        {
            _coordinateChart.AddXAxisData(_alldefultbasevalue.Allcoordinatemouth[i]);
            var value = _alldefultbasevalue.AllcoordinateChart[i] - 30;
            _coordinateChart.AddData(0, 80f);
            _coordinateChart.AddData(1, value);
            coordinateChartinitCount++;
            if (coordinateChartinitCount >= coordinateChartmaxNumber)
            {
                coordinateChartinitCount = 0;
                break;
            }
        }
    }

    /// <summary>
    /// Hides every panel and the scenario camera. The two result panels are shrunk to zero scale
    /// over 0.2 seconds instead of being deactivated, so they stay active while hidden.
    /// </summary>
    public void Set_Panelfalse()
    {
        Panel0.gameObject.SetActive(false);
        Panel1.gameObject.SetActive(false);
        Panel2.gameObject.SetActive(false);
        passPanel.transform.DOScale(Vector3.zero, 0.2f);
        nopassPanel.transform.DOScale(Vector3.zero, 0.2f);
        Panel3.gameObject.SetActive(false);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioOneDefultCamera.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unity calls this once before the first frame; within this class it is the only caller of the
    /// setup method.
    /// </summary>
    void Start()
    {
        JinRongScenarioOneUIs();
    }

    /// <summary>
    /// Target of the delayed Invoke in the close button listener. Invoke looks methods up by name,
    /// so renaming this breaks that call without a compile error; the same holds for Animators2_Set
    /// and Animators3_Setlate.
    /// </summary>
    public void OpenImage()
    {
    }

    /// <summary>
    /// Enters scenario one from outside by recording the current scene, turning the camera on and
    /// tweening in the plot description panel. Allplannum is raised only when it is exactly 7, so
    /// it moves from 7 to 8, and further calls leave it unchanged.
    /// </summary>
    public void StarttoScenarioOne()
    {
        ExperienceScenecode._experienceScene = ExperienceScene.Scene1;
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioOneDefultCamera.gameObject.SetActive(true);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.SetPloDescription();
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager
            .SetActivetoTween(SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager
                .plotdescriptionPanel, true);
        if (Planrecord.Allplannum == 7)
        {
            Planrecord.Allplannum = Planrecord.Allplannum + 1;
        }

        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.set_planGound();
    }

    /// <summary>
    /// Plays the intro animation. Animators0_Set hides it after four seconds and opens Panel0 even
    /// when Animators0 is unassigned.
    /// </summary>
    public void Start_Animator()
    {
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioOneDefultCamera.gameObject.SetActive(true);
        if (Animators0 != null)
        {
            Animators0.gameObject.SetActive(true);
        }

        StartCoroutine(Animators0_Set());
    }

    /// <summary>
    /// Copies the three dropdown captions into the shared index data as text. It posts that data
    /// through the service manager's coroutine only when specialistChoose is 0; for any other
    /// value, nothing is posted from here.
    /// </summary>
    public void ScenarioOnevalue_set()
    {
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata.shortftpvalue = shortDropdown.captionText.text;
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata.middleftpvalue = middleDropdown.captionText.text;
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata.longftpvalue = longDropdown.captionText.text;
        if (Planrecord.specialistChoose == 0)
        {
            StartCoroutine(SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongServiceManager
                .ftpdata_Post(SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata));
        }
    }

    /// <summary>
    /// The coroutine runs on this component, so deactivating its GameObject before the four seconds
    /// pass stops it, and Panel0 never opens.
    /// </summary>
    IEnumerator Animators0_Set()
    {
        yield return new WaitForSeconds(4f);
        if (Animators0 != null)
        {
            Animators0.gameObject.SetActive(false);
        }

        Panel0.SetActive(true);
    }

    /// <summary>
    /// After 5.5 seconds it restores the scene button menu with buttons 2 and 3 hidden, then shows
    /// Panel1 and fills its needles and two charts. The FTP and submit buttons reveal buttons 2 and
    /// 3 again.
    /// </summary>
    IEnumerator Animators1_Set()
    {
        yield return new WaitForSeconds(5.5f);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.AllSceneBtnmenuPanel
            .gameObject.SetActive(true);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.Scene1BtnGroup
            .gameObject.SetActive(true);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.Scene1or5_btn2
            .gameObject.SetActive(false);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.Scene1or5_btn3
            .gameObject.SetActive(false);
        Panel1.gameObject.SetActive(true);
        indexpointer_Set(indexpointer1, indexpointer2, indexpointer3, indexpointer4);
        drowliquiditygap(coordinateChartquekou);
        Loantodepositratio(coordinateChartstacked);
    }

    /// <summary>
    /// Turns each of the four needles to match one index value. The value is divided by 20, and the
    /// quotient is multiplied by 20 to give degrees around z. A quotient above 9 is held at 180
    /// degrees, so a value of 150 gives 150 degrees and 250 gives 180. Whether the division drops a
    /// fraction depends on the numeric type of the index fields.
    /// </summary>
    public void indexpointer_Set(GameObject _obj1, GameObject _obj2, GameObject _obj3, GameObject _obj4)
    {
        //流动性覆盖率
        var Liquiditycoveragepoint = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._liquiditycoverage / 20;
        if (Liquiditycoveragepoint > 9)
        {
            _obj1.transform.rotation = Quaternion.Euler(0, 0, 180);
        }
        else if (Liquiditycoveragepoint <= 9)
        {
            _obj1.transform.rotation = Quaternion.Euler(0, 0, (float) (Liquiditycoveragepoint * 20));
        }

        //流动性比例
        var Liquidityratiopoint = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._liquidityratio / 20;
        if (Liquidityratiopoint > 9)
        {
            _obj2.transform.rotation = Quaternion.Euler(0, 0, 180);
        }
        else if (Liquidityratiopoint <= 9)
        {
            _obj2.transform.rotation = Quaternion.Euler(0, 0, (float) (Liquidityratiopoint * 20));
        }

        //流动性匹配率
        var Liquiditymatchingratepoint = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata
            ._liquiditymatchingrate / 20;
        if (Liquiditymatchingratepoint > 9)
        {
            _obj3.transform.rotation = Quaternion.Euler(0, 0, 180);
        }
        else if (Liquiditymatchingratepoint <= 9)
        {
            _obj3.transform.rotation = Quaternion.Euler(0, 0, (float) (Liquiditymatchingratepoint * 20));
        }

        //优质流动性
        var Highqualityliquiditypoint = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._highqualityliquidity / 20;
        if (Highqualityliquiditypoint > 9)
        {
            _obj4.transform.rotation = Quaternion.Euler(0, 0, 180);
        }
        else if (Highqualityliquiditypoint <= 9)
        {
            _obj4.transform.rotation = Quaternion.Euler(0, 0, (float) (Highqualityliquiditypoint * 20));
        }
    }

    /// <summary>
    /// Fills the Panel2 report text from the shared index data. The report month is picked from
    /// reportthemouth by expectNum, which must be a valid index. Each indicator line shows the
    /// current value, then 上升 or 下降 and the absolute change; for example, a coverage of 130 against
    /// 120 last time reads 较上期上升10.00%.
    /// </summary>
    public void Liquidityreport()
    {
        TextTitle0.text = "报告时间:" + "2019年" + _alldefultbasevalue.reportthemouth[SingletonByMonoBehaviour<JinRongExperienceManager>.instance.expectNum];
        // The leading word is wrapped in a colour whose alpha is 00, so it is drawn invisibly and
        // only indents the first line.
        TextTitle.text = "<color=#FFFFFF00>缩进</color>我行各项经营指标严格按金融机构风险评价和预警指标加强监测控制。此次流动性风险报告以《中国银监会金融机构法人非现场监管信息系统》中G21表作为参考取数标准，将期限缺口分析与现金流量分析结合进行，反映2019年" +
                         _alldefultbasevalue.reportthemouth[SingletonByMonoBehaviour<JinRongExperienceManager>.instance.expectNum] + "我行流动性风险现状。";
        // Example: deposits of 1200 against 1000 last time give a change of 200, printed as
        // 上升200.00万元，增幅20.00%.
        var depositvalue = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._deposit - SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._depositlate;
        var Loanvalue = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._loan - SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._loanlate;
        // Changes are printed without their sign, after the 上升/下降 word. The growth rate is the
        // change over the previous value as a percentage; a zero previous value gives infinity or NaN.
        TextSet.text = "<color=#FFFFFF00>缩进</color>截至2019年" + _alldefultbasevalue.reportthemouth[SingletonByMonoBehaviour<JinRongExperienceManager>.instance.expectNum] + "30日，全行各项存款" +
                       SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._deposit.ToString("f2") + "万元，较上期" + Str(depositvalue) + Mathf.Abs(depositvalue).ToString("f2") + "万元，" + Str1(depositvalue) +
                       "幅" + Mathf.Abs(depositvalue / SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._depositlate * 100).ToString("f2") + "%。各项贷款" + SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._loan.ToString("f2") + "万，较上期" + Str(Loanvalue) +
                       Mathf.Abs(Loanvalue).ToString("f2") + "万元，" + Str1(Loanvalue) + "幅" + Mathf.Abs(Loanvalue / SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._loanlate * 100).ToString("f2") + "%，存贷比例为" + SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._LDR + "，流动性比例" +
                       SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._liquidityratio + "。";

        var Liquiditycoveragevalue = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._liquiditycoverage - SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._liquiditycoveragelate;
        index2pointer1text.text = "  本期流动性覆盖率为" + SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._liquiditycoverage + "%，较上期" + Str(Liquiditycoveragevalue) +
                                  Mathf.Abs(Liquiditycoveragevalue).ToString("f2") + "%";

        var Liquidityratiovalue = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._liquidityratio - SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._liquidityratiolate;
        index2pointer2text.text = "  本期流动性比例为" + SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._liquidityratio + "%，较上期" + Str(Liquidityratiovalue) +
                                  Mathf.Abs(Liquidityratiovalue).ToString("f2") + "%";

        var Liquiditymatchingratevalue = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._liquiditymatchingrate -
                                         SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._liquiditymatchingratelate;
        index2pointer3text.text = "  本期流动性匹配率为" + SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._liquiditymatchingrate + "%，较上期" + Str(Liquiditymatchingratevalue) +
                                  Mathf.Abs(Liquiditymatchingratevalue).ToString("f2") + "%";


        var Highqualityliquidityvalue = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._highqualityliquidity -
                                        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._highqualityliquiditylate;
        index2pointer4text.text = "  本期优质流动性充足率为" + SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._highqualityliquidity + "%，较上期" + Str(Highqualityliquidityvalue) +
                                  Mathf.Abs(Highqualityliquidityvalue).ToString("f2") + "%";

        // Any gap value of 50000 or more switches the line to the warning text and stops the loop;
        // otherwise the line ends on the normal-range text. With an empty collection, the field
        // keeps its previous text.
        foreach (var kvp in SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._liquiditygap)
        {
            if (kvp.Value >= 50000)
            {
                index2pointer5text.text = "有某期限流动性缺口状况超过警戒范围";
                break;
            }

            index2pointer5text.text = "各期限流动性缺口状况在正常范围内";
        }

        index2pointer6text.text = "存贷比为" + SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._LDR + "%";
    }

    /// <summary>
    /// Maps a change to 上升 when positive and to 下降 otherwise, so an unchanged value also reads 下降.
    /// </summary>
    string Str(float value)
    {
        if (value > 0)
        {
            upordown = "上升";
        }
        else
        {
            upordown = "下降";
        }

        return upordown;
    }

    /// <summary>
    /// Same rule as Str, with the shorter 增 and 降 used before 幅 in the growth-rate phrase.
    /// </summary>
    string Str1(float value)
    {
        if (value > 0)
        {
            upordown = "增";
        }
        else
        {
            upordown = "降";
        }

        return upordown;
    }

    /// <summary>
    /// Tweens the pass panel in; nothing is saved until its button is pressed.
    /// </summary>
    public void SubmitFTPbtn_Onclick()
    {
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.SetActivetoTween(passPanel.gameObject, true);
    }

    /// <summary>
    /// Invoked three seconds after passing. It swaps Animators2 for Animators3 and schedules the
    /// hand-off eighteen seconds later.
    /// </summary>
    void Animators2_Set()
    {
        Animators2.gameObject.SetActive(false);
        Animators3.gameObject.SetActive(true);
        Invoke("Animators3_Setlate", 18f);
    }

    /// <summary>
    /// Ends scenario one: it hides the last animation, starts scenario two, turns this camera off,
    /// clears the manager's first-time flag and hides all panels.
    /// </summary>
    void Animators3_Setlate()
    {
        Animators3.gameObject.SetActive(false);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager._jinRongScenarioTwoUI.StarttoScenarioTwo();
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioOneDefultCamera.gameObject.SetActive(false);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager._IsfirstTime = false;

        Set_Panelfalse();
    }

    /// <summary>
    /// Saves and possibly posts the dropdown choices, hides every panel, resets the UI manager
    /// through instancedefult, then swaps Animators1 for Animators2. The run to scenario two takes
    /// 3 plus 18 seconds.
    /// </summary>
    public void passBtn_Onclick()
    {
        ScenarioOnevalue_set();
        Set_Panelfalse();
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.instancedefult();
        Animators1.gameObject.SetActive(false);
        Animators2.gameObject.SetActive(true);
        Invoke("Animators2_Set", 3f);
    }

    public void nopassBtn_Onclick()
    {
    }

    /// <summary>
    /// Steps the integer shown in a Text by one, up when _bool is true and down otherwise, with no
    /// lower or upper limit. int.Parse throws a FormatException when the text is not a plain
    /// integer.
    /// </summary>
    public void FTP_napeSet(Text _tex, bool _bool)
    {
        int num = int.Parse(_tex.text);
        if (_bool)
            num++;
        else
            num--;
        _tex.text = num.ToString();
    }

    void Update()
    {
    }
}
