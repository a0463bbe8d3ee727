/*
 * Drives the second scenario of the experience, from entry through a timed animation and dialogue
 * sequence to the hand-off to scenario three. StarttoScenarioTwo sets the scene state, turns on
 * the scenario camera and shows the plot description. Start_Animator plays an intro animation for
 * 3.5 seconds and then shows Panel1. Closing Panel1 either runs the timed sequence or, when
 * isAnimators0 is false, shows Panel2 directly. The sequence ends in allAnimators_Over, and the
 * Panel2 exit button hides everything and starts scenario three.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
public class JinRongScenarioTwoUI : MonoBehaviour
{
    /// <summary>
    /// Set by Start_Animator and cleared by allAnimators_Over; _closeBtn_Onclick reads it to choose
    /// between the animation sequence and showing Panel2 at once.
    /// </summary>
    public bool isAnimators0=false;

    public GameObject Panel1;
    public GameObject Panel2;
    public Button _closeBtn;

    public Button _gooutBtn;

    public GameObject TelltalkPanel;
    public GameObject Tellpanel1;
    public RawImage Telltexture1;
    public GameObject Tellpanel2;
    public RawImage Telltexture2;
    public Text Tellpaneltex1;
    public Text Tellpaneltex2;

    public GameObject Animators0;
    public GameObject Animators1;
    public GameObject Animators2;
    public GameObject Animators3;

    /// <summary>
    /// Dialogue shown in Tellpanel2, played in index order 0 to 2 by Animators1_Set.
    /// </summary>
    string[] _chenStr = { "王主任，这是咱们银行的本月流动性监控风险报告，从目前看已经出现了流动性匹配率过低的情况。",
         "王主任，咱们的长期存款不足而导致出现存贷款期限不匹配，我部门建议下月调高长期存款的FTP价格，以鼓励各分行业务部门吸收长期存款。这是计财部提交的调整FTP定价方案，请各位委员看下有什么问题？",
         "好的王主任。"};

    /// <summary>
    /// Dialogue shown in Tellpanel1, indexes 0 and 1.
    /// </summary>
    string[] _wangStr = { "这么严重，处理不好可是会出现大问题的，我们赶紧看看先。",
"好的，我同其他委员开个会讨论之后再通知你。"};

    void Awake()
    {
        // Looks up the child by name only when the Inspector left the field empty; Transform.Find
        // returns null for a missing child, so the .gameObject access would then throw.
        if (Panel1 == null)
        {
            Panel1 = gameObject.transform.Find("Panel1").gameObject;
        }
        if (Panel2 == null)
        {
            Panel2 = gameObject.transform.Find("Panel2").gameObject;
        }
       
        if (TelltalkPanel == null)
        {
            TelltalkPanel = gameObject.transform.Find("TelltalkPanel").gameObject;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Overwrites any Inspector value, and depends on Awake having already resolved Panel1,
        // Panel2 and TelltalkPanel.
        _closeBtn = Panel1.transform.Find("CloseBtn").GetComponent<Button>();
        _closeBtn.onClick.AddListener(() =>
        {
            _closeBtn_Onclick();
        });
        _gooutBtn = gameObject.transform.Find("Panel2/GooutBtn").GetComponent<Button>();
        _gooutBtn.onClick.AddListener(() =>
        {
            _gooutBtn_Onclick();
        });

      
        Tellpanel1 = TelltalkPanel.transform.Find("Tellpanel1").gameObject;
        Telltexture1 = Tellpanel1.transform.Find("ImageMask/TouImage").GetComponent<RawImage>();
        Tellpanel2 = TelltalkPanel.transform.Find("Tellpanel2").gameObject;
        Telltexture2 = Tellpanel2.transform.Find("ImageMask/TouImage").GetComponent<RawImage>();

        Tellpaneltex1 = Tellpanel1.transform.Find("tellText").GetComponent<Text>();
        Tellpaneltex2 = Tellpanel2.transform.Find("tellText").GetComponent<Text>();
        // Must come after the Tellpanel lookups, which it uses; it hides every panel and the
        // scenario camera until the scenario is started.
        Set_Panelfalse();
    }
    public void StarttoScenarioTwo()
    {
        ExperienceScenecode._experienceScene = ExperienceScene.Scene2;
        JinRongExperienceManager.instance.ScenarioTwoDefultCamera.gameObject.SetActive(true);
        JinRongExperienceManager.instance._jinRongExperienceUIManager.SetPloDescription();
        JinRongExperienceManager.instance._jinRongExperienceUIManager.SetActivetoTween(JinRongExperienceManager.instance._jinRongExperienceUIManager.plotdescriptionPanel,true);

        // Advances the counter only from exactly 3 or 8, for example 3 becomes 4 while 5 stays 5,
        // before the plan display is refreshed.
        if (Planrecord.Allplannum == 3)
        {
            Planrecord.Allplannum++;
        }
        else if (Planrecord.Allplannum == 8)
        {
            Planrecord.Allplannum++;
        }
        JinRongExperienceManager.instance._jinRongExperienceUIManager.set_planGound();
    }

    public void Start_Animator()
    {
        isAnimators0 = true;
        JinRongExperienceManager.instance.ScenarioTwoDefultCamera.gameObject.SetActive(true);
        if (Animators0 != null)
        {
            Animators0.gameObject.SetActive(true);
        }
        // Runs even when Animators0 is null, so Panel1 still appears after the delay.
        StartCoroutine(Animators0_Set());
    }

    IEnumerator Animators0_Set()
    {
        yield return new WaitForSeconds(3.5f);
        if (Animators0 != null)
        {
            Animators0.gameObject.SetActive(false);
        };

        Panel1.SetActive(true);
    }

    public void _closeBtn_Onclick()
    {
        Panel1.SetActive(false);
        //旧环节
        if (isAnimators0)
        {
            Animators1.gameObject.SetActive(true);
            StartCoroutine(Animators1_Set());
        }
        else//新环节
        {
            Panel2.SetActive(true);
        }
    }

    /// <summary>
    /// With waits of 5.5 and 4.2 seconds and then 10, 6.5, 26.5, 7.5 and 1.5 seconds, the sequence
    /// lasts 61.7 seconds in total. Audio clip i goes with the i-th dialogue line overall, and the
    /// speakers take turns between Tellpanel2 and Tellpanel1.
    /// </summary>
    public IEnumerator Animators1_Set()
    {
        yield return new WaitForSeconds(5.5f);
        Animators1.gameObject.SetActive(false);
        Animators2.gameObject.SetActive(true);
        yield return new WaitForSeconds(4.2f);

        Animators2.gameObject.SetActive(false);
        Animators3.gameObject.SetActive(true);

        TelltalkPanel.gameObject.SetActive(true);
        Tellpanel2.gameObject.SetActive(true);
        Tellpaneltex2.text = _chenStr[0];
        JinRongExperienceManager.instance._audioManager.PlayScenarioTwoAudio(0);
        yield return new WaitForSeconds(10f);

        Tellpanel2.gameObject.SetActive(false);
        Tellpanel1.gameObject.SetActive(true);
        Tellpaneltex1.text = _wangStr[0];
        JinRongExperienceManager.instance._audioManager.PlayScenarioTwoAudio(1);
        yield return new WaitForSeconds(6.5f);

        Tellpanel2.gameObject.SetActive(true);
        Tellpanel1.gameObject.SetActive(false);
        Tellpaneltex2.text = _chenStr[1];
        JinRongExperienceManager.instance._audioManager.PlayScenarioTwoAudio(2);
        yield return new WaitForSeconds(26.5f);

        Tellpanel2.gameObject.SetActive(false);
        Tellpanel1.gameObject.SetActive(true);
        Tellpaneltex1.text = _wangStr[1];
        JinRongExperienceManager.instance._audioManager.PlayScenarioTwoAudio(3);
        yield return new WaitForSeconds(7.5f);

        Tellpanel2.gameObject.SetActive(true);
        Tellpanel1.gameObject.SetActive(false);
        Tellpaneltex2.text = _chenStr[2];
        JinRongExperienceManager.instance._audioManager.PlayScenarioTwoAudio(4);
        yield return new WaitForSeconds(1.5f);
        // Animators3 stays active here and is hidden only in _gooutBtn_Onclick.
        allAnimators_Over();
    }

    /// <summary>
    /// Tellpanel1 is already hidden because the last line was shown in Tellpanel2; clearing the
    /// flag makes a later close of Panel1 go straight to Panel2.
    /// </summary>
    public void allAnimators_Over()
    {
        isAnimators0 = false;
        Tellpanel2.gameObject.SetActive(false);
        TelltalkPanel.gameObject.SetActive(false);

        JinRongExperienceManager.instance._jinRongExperienceUIManager.AllSceneBtnmenuPanel.gameObject.SetActive(true);
        JinRongExperienceManager.instance._jinRongExperienceUIManager.Scene2BtnGroup.gameObject.SetActive(true);
        Panel2.gameObject.SetActive(true);
    }

    public void Set_Panelfalse()
    {
        Panel1.gameObject.SetActive(false);
        Panel2.gameObject.SetActive(false);
        Tellpanel1.gameObject.SetActive(false);
        Tellpanel2.gameObject.SetActive(false);
        TelltalkPanel.gameObject.SetActive(false);
        JinRongExperienceManager.instance.ScenarioTwoDefultCamera.gameObject.SetActive(false);
    }

    public void _gooutBtn_Onclick()
    {
        Animators3.gameObject.SetActive(false);
        // Scenario three is started before this scenario's camera and panels are turned off;
        // instancedefult runs last, after Set_Panelfalse.
        JinRongExperienceManager.instance._jinRongExperienceUIManager._jInRongScenarioThirdUI.StarttoScenarioThird();
        JinRongExperienceManager.instance.ScenarioTwoDefultCamera.gameObject.SetActive(false);
        JinRongExperienceManager.instance._jinRongExperienceUIManager._IsfirstTime = false;
        Set_Panelfalse();
        JinRongExperienceManager.instance._jinRongExperienceUIManager.instancedefult();
    }

    void Update()
    {
    }
}
