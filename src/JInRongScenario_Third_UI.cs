/*
 * Runs a three-panel flow for scenario three: panel 1 gathers base values from dropdown rows,
 * panel 2 lets each value be nudged in 0.001 steps, and panel 3 plots the adjusted values on an
 * XCharts line chart. Start resolves child objects by hierarchy path, wires the buttons and then
 * calls instancedefult to hide everything. StarttoScenarioThird and Start_Animator bring the
 * scenario up and reveal panel 1 after a delay. Values pass through one Allbasevalue instance: the
 * panel 1 confirm fills the base list, the make button copies it into panel 2, and the panel 2
 * confirm fills the changed list and redraws the chart. Both lists are indexed by child position,
 * so row order must match across the two value containers.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using XCharts;
using Random = System.Random;

/// <summary>
/// 各种基准值,初始化是默认值,点击确认之后表示改变之后的值
/// </summary>
public class Allbasevalue
{
    /// <summary>
    /// Holds the base values read from panel 1 rows, in child order; the confirm handler replaces
    /// this list rather than clearing it.
    /// </summary>
    public List<double> AllbasevalueList = new List<double>();
    /// <summary>
    /// Holds panel 2's adjusted values, one per row in child order, which become the chart's data
    /// points.
    /// </summary>
    public List<double> AllchangevalueList = new List<double>();
}

public class JInRongScenarioThirdUI : MonoBehaviour
{
    /// <summary>
    /// Supplies the x-axis labels through AlldefultbasevalueArrstr, indexed in step with
    /// AllchangevalueList.
    /// </summary>
    private AlldefultbasevalueThird _alldefultbasevalueThird;

    private Allbasevalue _allbasevalue;
    
    //第三个场景中的三个面板
    public GameObject Panel1;

    public GameObject Panel2;

    public GameObject Panel3;
    
    public GameObject JudgePassPanel1;
    
    public GameObject JudgePassPanel2;

    public Button trueBtn1;
    
    public Button trueBtn2;
    
    public LineChart linechartsmooth;

    private CoordinateChart _coordinateChart;

    public Button SendBtn;

    public GameObject CurveSendSusseedPanel;
    
    public Button NextBtn;

    //Panel1上的生成曲线和重新生成曲线
    public GameObject Gotomake1;

    public GameObject Restartmake1;

    public Button makeBtn1;

    public Button remakeBtn1;
    
    //Panel2的生成曲线和重新生成曲线2
    public GameObject Gotomake2;

    public GameObject Restartmake2;

    public Button makeBtn2;

    public Button remakeBtn2;

    public GameObject Animators1;

    // 第三个场景输入框容器
    public GameObject valueDropdownpanel;

    public GameObject valuePanel;
    
    /// <summary>
    /// The starting value of 14 is overwritten by the changed-value count each time the chart is
    /// rebuilt.
    /// </summary>
    private int _maxcacheDataNumber = 14;

    /// <summary>
    /// Counts points added in the current chart build. It resets to 0 when it reaches the maximum,
    /// and for a non-empty list that happens on the last point, so each rebuild starts from 0.
    /// </summary>
    private int initCount = 0;

    /// <summary>
    /// Unity calls this once before the first frame, so every lookup and listener is in place
    /// before any button can be clicked.
    /// </summary>
    void Start()
    {
        //初始数据
        _alldefultbasevalueThird = new AlldefultbasevalueThird();
        _allbasevalue = new Allbasevalue();

        //初始化每个面板
        if (Panel1 == null)
        {
            // The three panels are looked up only when left unassigned in the inspector; every
            // other reference below is always overwritten by a path lookup.
            Panel1 = gameObject.transform.Find("Panel1").gameObject;
        }

        if (Panel2 == null)
        {
            Panel2 = gameObject.transform.Find("Panel2").gameObject;
        }

        if (Panel3 == null)
        {
            Panel3 = gameObject.transform.Find("Panel3").gameObject;
        }

        //初始判断框
        JudgePassPanel1 = Panel1.transform.Find("JudgePassPanel").gameObject;
        JudgePassPanel2 = Panel2.transform.Find("JudgePassPanel").gameObject;

        // These containers hold one child row per value, and the click handlers walk their
        // children by index.
        valueDropdownpanel = Panel1.transform.Find("deadlinePanel/Viewport/Content/valueDropdownPanel").gameObject;
        valuePanel = Panel2.transform.Find("deadlinePanel/Viewport/Content/valuePanel").gameObject;
        //实例化被点击的按钮

        trueBtn1 = Panel1.transform.Find("trueBtn").GetComponent<Button>();
        trueBtn1.onClick.AddListener(() => trueBtn_Onclickpanel1());
        
        trueBtn2 = Panel2.transform.Find("trueBtn").GetComponent<Button>();
        trueBtn2.onClick.AddListener(() => trueBtn_Onclickpanel2());
        
        // Transform.Find returns null for a missing path, so a renamed child makes the following
        // .GetComponent or .gameObject access throw here during startup.
        linechartsmooth = Panel3.transform.Find("linechart_smooth0").GetComponent<LineChart>(); 
        
        _coordinateChart = linechartsmooth.GetComponentInChildren<CoordinateChart>();

        CurveSendSusseedPanel = transform.Find("CurveSendSusseedPanel").gameObject;

        //实例化Panel1和Panel2中的按钮
        Gotomake1 = JudgePassPanel1.transform.Find("Gotomake").gameObject;

        Restartmake1 = JudgePassPanel1.transform.Find("Restartmake").gameObject;

        Gotomake2 = JudgePassPanel2.transform.Find("Gotomake").gameObject;

        Restartmake2 = JudgePassPanel2.transform.Find("Restartmake").gameObject;

        makeBtn1 = Gotomake1.transform.Find("MakeBtn").GetComponent<Button>();
        makeBtn1.onClick.AddListener(() => makeBtn_Onclick1());

        remakeBtn1 = Restartmake1.transform.Find("reMakeBtn").GetComponent<Button>();
        remakeBtn1.onClick.AddListener(() => { });

        makeBtn2 = Gotomake2.transform.Find("MakeBtn").GetComponent<Button>();
        makeBtn2.onClick.AddListener(() => makeBtn_Onclick2());

        remakeBtn2 = Restartmake2.transform.Find("reMakeBtn").GetComponent<Button>();
        remakeBtn2.onClick.AddListener(() => { });

        SendBtn = Panel3.transform.Find("sendBtn").GetComponent<Button>();
        SendBtn.onClick.AddListener(() => { CurveSendSusseedPanel.SetActive(true); });

        NextBtn = CurveSendSusseedPanel.transform.Find("RawImage/NextBtn").GetComponent<Button>();
        NextBtn.onClick.AddListener(() => NextBtn_onclick());

        //最开始的初始化
        instancedefult();
    }

    /// <summary>
    /// 第一行第一列的图标显示
    /// </summary>
    public void Alldrfultbasevalues()
    {
        //除去坐标之后的最大缓存数量
        _maxcacheDataNumber = _allbasevalue.AllchangevalueList.Count;
        // Clears the axis labels and series so repeated confirms do not stack points from earlier
        // rounds.
        _coordinateChart.ClearAxisData();
        _coordinateChart.series.ClearData();
        _coordinateChart.maxCacheDataNumber = _allbasevalue.AllchangevalueList.Count;
        for (int index = 0; index < _allbasevalue.AllchangevalueList.Count; index++)
        {
            // Each value is scaled by 100 before plotting, so a stored 0.017375 is drawn as
            // 1.7375. Labels come from the fixed array at the same index, so that array needs at
            // least as many entries as the list.
            _coordinateChart.AddXAxisData(_alldefultbasevalueThird.AlldefultbasevalueArrstr[index], 0);
            _coordinateChart.AddData(0, (float) _allbasevalue.AllchangevalueList[index] * 100f);
            initCount++;
            if (initCount >= _maxcacheDataNumber)
            {
                initCount = 0;
                break;
            }
        }
    }

    /// <summary>
    /// 初始状态
    /// </summary>
    public void instancedefult()
    {
        // Returns the scenario to its idle state: every judge panel and make button group is
        // hidden, both confirm buttons are shown again, and all three panels and the scenario
        // camera are switched off.
        if (Gotomake1.activeSelf)
        {
            Gotomake1.SetActive(false);
        }

        if (Restartmake1.activeSelf)
        {
            Restartmake1.SetActive(false);
        }

        JudgePassPanel1.SetActive(false);

        if (Gotomake2.activeSelf)
        {
            Gotomake2.SetActive(false);
        }

        if (Restartmake2.activeSelf)
        {
            Restartmake2.SetActive(false);
        }

        JudgePassPanel2.SetActive(false);


        if (CurveSendSusseedPanel.activeSelf)
        {
            CurveSendSusseedPanel.SetActive(false);
        }

        if (!trueBtn1.gameObject.activeSelf)
        {
            trueBtn1.gameObject.SetActive(true);
        }

        if (!trueBtn2.gameObject.activeSelf)
        {
            trueBtn2.gameObject.SetActive(true);
        }

        Panel1.gameObject.SetActive(false);

        Panel2.gameObject.SetActive(false);

        Panel3.gameObject.SetActive(false);
         JinRongExperienceManager.instance.ScenarioOneDefultCamera.gameObject.SetActive(false);
    }

    /// <summary>
    /// 图片打开
    /// </summary>
    void OpenImage()
    {
    }


    public void StarttoScenarioThird()
    {
        // Marks scene three as current before the UI manager builds its description panel and plan
        // bar.
        ExperienceScenecode._experienceScene = ExperienceScene.Scene3;
        
        JinRongExperienceManager.instance.ScenarioOneDefultCamera.gameObject.SetActive(true);
        JinRongExperienceManager.instance._jinRongExperienceUIManager.SetPloDescription();
        JinRongExperienceManager.instance._jinRongExperienceUIManager.SetActivetoTween(
            JinRongExperienceManager.instance._jinRongExperienceUIManager.plotdescriptionPanel, true);
        // The plan counter advances only when it stands at 4 or 9; any other value is left
        // unchanged.
        if (Planrecord.Allplannum == 4)
        {
            Planrecord.Allplannum++;
        }
        else if (Planrecord.Allplannum == 9)
        {
            Planrecord.Allplannum++;
        }

        //由判定完成初始化生成的计划条
        JinRongExperienceManager.instance._jinRongExperienceUIManager.set_planGound();
    }

    /// <summary>
    /// 开始动画
    /// </summary>
    public void Start_Animator()
    {
        // The camera is enabled whether or not an animation object is assigned.
        JinRongExperienceManager.instance.ScenarioOneDefultCamera.gameObject.SetActive(true);
        if (Animators1 != null) //有可能没有动画
        {
            Animators1.gameObject.SetActive(true);
            // Invoke calls the method by its string name after 3.1 seconds, so renaming the method
            // would silently stop the call.
            Invoke("OpenImage", 3.1f);
        }

        // The coroutine starts even when Animators1 is null, so panel 1 still appears after the
        // delay.
        StartCoroutine(Animators1_Set());
    }

    private IEnumerator Animators1_Set()
    {
        // After 5.5 seconds the scene menu, the scene 3 button group and panel 1 are shown
        // together.
        yield return new WaitForSeconds(5.50f);
        JinRongExperienceManager.instance._jinRongExperienceUIManager.AllSceneBtnmenuPanel.gameObject.SetActive(true);
        JinRongExperienceManager.instance._jinRongExperienceUIManager.Scene3BtnGroup.gameObject.SetActive(true);
        Panel1.gameObject.SetActive(true);
    }

    /// <summary>
    /// 面板1中选中的下拉框的设置
    /// </summary>
    /// <param name="_dropdown"></param>
    public void Set_typeDropdown(Dropdown _dropdown)
    {
        //下拉的基准参数
        var _defultValueText = _dropdown.transform.parent.Find("valuetex").GetComponent<Text>();
        //下拉的名称
        var _deadlineschooseText = _dropdown.transform.parent.Find("Text").GetComponent<Text>();
        //选项类型
        Text _DropdownText = _dropdown.captionText;
        // Picks the base value from two strings: the row's term label and the dropdown caption.
        // For example, row "7天" with caption "SHIBOR" sets "0.025285". Terms up to "9月" know two
        // captions and "1年" knows three; an unlisted caption leaves the text as it was. From "2年"
        // up, the caption is ignored. An unlisted label also changes nothing.
        switch (_deadlineschooseText.text)
        {
            case "0/N":
                if (_DropdownText.text == "同业存单收益率")
                {
                    _defultValueText.text = "0.017375";
                }
                else if (_DropdownText.text == "SHIBOR")
                {
                    _defultValueText.text = "0.016420";
                }

                break;
            case "7天":
                if (_DropdownText.text == "同业存单收益率")
                {
                    _defultValueText.text = "0.020306";
                }
                else if (_DropdownText.text == "SHIBOR")
                {
                    _defultValueText.text = "0.025285";
                }

                break;
            case "1月":
                if (_DropdownText.text == "同业存单收益率")
                {
                    _defultValueText.text = "0.023935";
                }
                else if (_DropdownText.text == "SHIBOR")
                {
                    _defultValueText.text = "0.025370";
                }

                break;
            case "2月":
                if (_DropdownText.text == "同业存单收益率")
                {
                    _defultValueText.text = "0.026330";
                }
                else if (_DropdownText.text == "SHIBOR")
                {
                    _defultValueText.text = "0.028110";
                }

                break;
            case "3月":
                if (_DropdownText.text == "同业存单收益率")
                {
                    _defultValueText.text = "0.029147";
                }
                else if (_DropdownText.text == "SHIBOR")
                {
                    _defultValueText.text = "0.029340";
                }

                break;
            case "6月":
                if (_DropdownText.text == "同业存单收益率")
                {
                    _defultValueText.text = "0.030000";
                }
                else if (_DropdownText.text == "SHIBOR")
                {
                    _defultValueText.text = "0.029560";
                }

                break;
            case "9月":
                if (_DropdownText.text == "同业存单收益率")
                {
                    _defultValueText.text = "0.031629";
                }
                else if (_DropdownText.text == "SHIBOR")
                {
                    _defultValueText.text = "0.030510";
                }

                break;
            case "1年":
                if (_DropdownText.text == "普通债收益率")
                {
                    _defultValueText.text = "0.031794";
                }
                else if (_DropdownText.text == "同业存单收益率")
                {
                    _defultValueText.text = "0.031794";
                }
                else if (_DropdownText.text == "SHIBOR")
                {
                    _defultValueText.text = "0.031560";
                }

                break;
            case "2年":
                _defultValueText.text = "0.035803";
                break;
            case "3年":
                _defultValueText.text = "0.037146";
                break;
            case "4年":
                _defultValueText.text = "0.039686";
                break;
            case "5年":
                _defultValueText.text = "0.039894";
                break;
            case "10年":
                _defultValueText.text = "0.043737";
                break;
            case "20年":
                _defultValueText.text = "0.045198";
                break;
        }
    }

    /// <summary>
    /// panel1点击确定按钮
    /// </summary>
    public void trueBtn_Onclickpanel1()
    {
        // A fresh list replaces the old one, so each confirm stores exactly one value per current
        // row.
        if (_allbasevalue.AllbasevalueList.Count != 0)
        {
            _allbasevalue.AllbasevalueList = new List<double>();
        }

        for (int index = 0; index < valueDropdownpanel.transform.childCount; index++)
        {
            Text _Currenttext = valueDropdownpanel.transform.GetChild(index).Find("valuetex").GetComponent<Text>();
            // double.Parse uses the current culture and throws a FormatException if a row's text
            // is not numeric, in which case the buttons below are not toggled.
            double _doubletest = double.Parse(_Currenttext.text);
            _allbasevalue.AllbasevalueList.Add(_doubletest);
        }

        // Hiding the confirm button and showing the judge panel with its make group is the only
        // path to makeBtn_Onclick1.
        trueBtn1.gameObject.SetActive(false);

        JudgePassPanel1.gameObject.SetActive(true);

        Gotomake1.gameObject.SetActive(true);
    }

    /// <summary>
    /// panel1的去生成按钮
    /// </summary>
    public void makeBtn_Onclick1()
    {
        JudgePassPanel1.SetActive(false);

        Panel1.SetActive(false);

        Panel2.SetActive(true);

        // Indexes the base list by panel 2's child position, so panel 2 needs no more rows than
        // panel 1 supplied; otherwise the list index throws.
        for (int index = 0; index < valuePanel.transform.childCount; index++)
        {
            Text _Currenttext1 = valuePanel.transform.GetChild(index).transform.Find("defultvalue").GetComponent<Text>();

            // Both the default and the current value start equal, so each row begins with no
            // offset.
            _Currenttext1.text = _allbasevalue.AllbasevalueList[index].ToString();

            Text _Currenttext2 = valuePanel.transform.GetChild(index).transform.Find("value").GetComponent<Text>();

            _Currenttext2.text = _allbasevalue.AllbasevalueList[index].ToString();
        }
    }

    /// <summary>
    /// 增加panel2中的基准值
    /// </summary>
    /// <param name="_text"></param>
    public void changevalueadd_onclick(Text _text)
    {
        // The clicked text holds the running offset, and its grandparent row holds the "value" and
        // "defultvalue" texts that this handler keeps in step.
        Text _Text1 = _text.transform.parent.parent.Find("value").GetComponent<Text>();

        Text _Text2 = _text.transform.parent.parent.Find("defultvalue").GetComponent<Text>();

        //点击前的数字
        double _doubletext1 = double.Parse(_text.text);

        _doubletext1 = _doubletext1 + 0.001;

        // The shown value is always recomputed as default plus offset rather than incremented. For
        // example, default 0.017375 and offset 0 give offset 0.001 and value 0.018375, though
        // double formatting may show extra trailing digits.
        double _doubletext2 = _doubletext1 + double.Parse(_Text2.text);

        _text.text = _doubletext1.ToString();

        _Text1.text = _doubletext2.ToString();
    }

    /// <summary>
    /// 减少panel2中的基准值
    /// </summary>
    /// <param name="_text"></param>
    public void changevalueminus_onclick(Text _text)
    {
        Text _Text1 = _text.transform.parent.parent.Find("value").GetComponent<Text>();

        Text _Text2 = _text.transform.parent.parent.Find("defultvalue").GetComponent<Text>();

        //点击前的数字
        double _doubletext1 = double.Parse(_text.text);

        // Reads the current value only for the guard below; the new value is still rebuilt from
        // default plus offset.
        double _doubletext2 = double.Parse(_Text1.text);

        // The guard tests the value before subtracting, so a value of 0.0015 still drops to about
        // 0.0005. Once the value is at or below the 0.001 float limit, further clicks do nothing.
        if (_doubletext2 > 0.001f)
        {
            _doubletext1 = _doubletext1 - 0.001;

            double _doubletext3 = _doubletext1 + double.Parse(_Text2.text);

            _text.text = _doubletext1.ToString();

            _Text1.text = _doubletext3.ToString();
        }
    }

    /// <summary>
    /// panel2点击确定按钮
    /// </summary>
    public void trueBtn_Onclickpanel2()
    {
        //储存参数变化后的基准值的值
        if (_allbasevalue.AllchangevalueList.Count != 0)
        {
            _allbasevalue.AllchangevalueList = new List<double>();
        }

        //清空一次判定的变化值
        _allbasevalue.AllchangevalueList.Clear();

        // Reads each row's adjusted value, which is default plus offset, into the changed list.
        for (int index = 0; index < valuePanel.transform.childCount; index++)
        {
            Text _Currenttext = valuePanel.transform.GetChild(index).transform.Find("value").GetComponent<Text>();

            Text _text = valuePanel.transform.GetChild(index).transform.Find("Panel/value").GetComponent<Text>();

            double _currentdoubletest = double.Parse(_Currenttext.text);

            _allbasevalue.AllchangevalueList.Add(_currentdoubletest);

            // Resets each row's Panel/value text to "0" after its value has been read.
            _text.text = "0";
        }

        trueBtn2.gameObject.SetActive(false);
        JudgePassPanel2.gameObject.SetActive(true);
        Gotomake2.gameObject.SetActive(true);
        // Runs after the loop so the chart is drawn from the newly filled changed list.
        Alldrfultbasevalues();
    }

    /// <summary>
    /// panel2的生成按钮
    /// </summary>
    public void makeBtn_Onclick2()
    {
        // Only the panel switch happens here; the chart was already filled when panel 2 was
        // confirmed.
        JudgePassPanel2.SetActive(false);

        Panel2.SetActive(false);

        Panel3.SetActive(true);
    }

    /// <summary>
    /// 进入场景4
    /// </summary>
    public void NextBtn_onclick()
    {
        // Tears this scenario down before scenario four starts: the animation object is hidden,
        // then this UI and the shared UI manager are reset, and only then is scenario four's
        // camera enabled and its animation started.
        if (Animators1 != null)
        {
            Animators1.gameObject.SetActive(false);
        }
        instancedefult();
        JinRongExperienceManager.instance._jinRongExperienceUIManager.instancedefult();
        JinRongExperienceManager.instance.ScenarioFour1DefultCamera.gameObject.SetActive(true);

        JinRongExperienceManager.instance._jinRongExperienceUIManager._jinRongScenarioFourUI
            .StarttopresidentbankAnimators();

        //场景一相关按钮的引导功能
        JinRongExperienceManager.instance._jinRongExperienceUIManager._IsfirstTime = false;
    }


    // Update is called once per frame
    void Update()
    {
    }
}
