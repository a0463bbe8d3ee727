/*
 * Runs the deposit and loan stages of a banking scenario: at Start it looks up child UI objects,
 * wires their buttons and hides everything. Timed coroutines then play each stage's dialogue, show
 * a pulsing business button, run the counter cut-scene and finally open a form. Panel2 holds the
 * deposit form and Panel3 the loan form. Confirming the deposit form totals the deposits and
 * switches straight to the loan stage. Approving or skipping the loan form totals the loans and
 * adds both period totals into the shared liquidity gap. The two flows share the
 * JinRongExperienceManager singleton's index data and gap, the _depositorloan mode,
 * loanapprovalnum, and the two Allmouthmoney buckets, which Sumdepositmoney and Sumloanmoney fill
 * before Quekou reads them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 场景四   存贷款业务   UI
/// </summary>
public class JinRongScenarioFourUI : MonoBehaviour
{
    //交谈图片对象
    public Texture HangzhangTou;
    /// <summary>
    /// Head portraits swapped into the dialogue panels; Tellpanel1 shows the president and the
    /// customer, Tellpanel2 the lobby manager and the teller.
    /// </summary>
    public Texture DatangjingliTou;
    public Texture KeHuTou;
    public Texture GuiyuanTou;

    //交谈对象
    public GameObject TelltalkPanel;
    /// <summary>
    /// Only one of the two speaker panels is active at a time; the coroutines turn one off before
    /// turning the other on, inside TelltalkPanel.
    /// </summary>
    public GameObject Tellpanel1;
    public GameObject Tellpanel2;
    public Text Tellpanel1tex;
    public Text Tellpanel2tex;
    public Text Tellpanel1toutex;
    public Text Tellpanel2toutex;
    public RawImage Tellpanel1Tou;
    public RawImage Tellpanel2Tou;

    //主面板
    public GameObject Panel0Text;
    public GameObject Panel1;
    public GameObject Panel2;
    public GameObject Panel3;

    //Panel1
    public Button depositBtn;//储蓄按钮
    public Button loadBtn;//贷款按钮

    //Panel3
    public GameObject Panel3datawritePanel;

    //Panel2
    public GameObject Panel2datawritePanel;
    public Button deposittrueBtn;

    //Panel3
    public Button loanapprovalBtn;//贷款审批

    /// <summary>
    /// Counts approval rounds that had at least one failing row. At 3 the pass dialog replaces the
    /// readjustment dialog, and Loaninterest_judge ignores further clicks. It is reset to 0 when
    /// the deposit form is confirmed and in instancedefult.
    /// </summary>
    public int loanapprovalnum = 0;
    /// <summary>
    /// Chooses which flow the shared businessbtn continues; deposit is set by depositBtn, and loan
    /// is set when the deposit form is confirmed.
    /// </summary>
    public depositorloan _depositorloan = depositorloan.none;

    //行长动画
    public GameObject HZAnimators1;

    //行长禁止
    public GameObject HZAnimators2;

    //大堂客户动画
    public GameObject DatangkehuAnimators0;

    //大堂经理动画
    public GameObject DatangjinliAnimator1;

    //客户一直动画
    public GameObject MovekehuAnimators2;

    /// <summary>
    /// Its shake flag is set while the lobby manager approaches and cleared once the customer
    /// starts speaking.
    /// </summary>
    public JinRongUIFollowManager FollowKehuUI;

    /// <summary>
    /// Pulsed through UIShare for three seconds after each opening dialogue.
    /// </summary>
    public RawImage sharpImage;
    private bool _isPingShare = false;
    public GameObject btnImage;
    public Button businessbtn;
    public RawImage businessImage;
    /// <summary>
    /// While true, Update calls UIShare on businessImage every frame. Clicking businessbtn clears
    /// it.
    /// </summary>
    private bool _isbusinessShare = false;

    //贷款比例调整
    public GameObject readjustment;
    //专家
    public GameObject zhuajiaUI;
    public GameObject pass;

    public Button tiaoguoBtn;
    public Button readjustmentBtn;
    public Button passBtn;


    //存钱动画
    public GameObject Cunqian_kehuAnimator0;
    public Animator Cunqian_kehuAnimator;
    public GameObject Cunqian_guiyuanAnimator1;
    public Animator Cunqian_guiyuanAnimator;
    public GameObject Cunqian_chenjinliAnimator2;
    public Animator Cunqian_chenjinliAnimator;
    public GameObject Cunqian_qiandanobj;
    public GameObject Cunqian_dayinji;
    public Animator Cunqian_diancaojiAnimator;

    //特写镜头
    public GameObject Cunqian_tellCamera0;

    //移动钞票镜头
    public Camera Cunqian_movemoneyCamera1;

    //钱对象
    public GameObject moveMoneyobj;

    /// <summary>
    /// Screen-space position of the grabbed money, whose z gives the depth used when mapping the
    /// cursor back into the world.
    /// </summary>
    private Vector3 screenSpace;
    /// <summary>
    /// World offset between the money and the cursor at grab time, so the money keeps its grip
    /// point instead of jumping to the cursor.
    /// </summary>
    private Vector3 offset;
    /// <summary>
    /// Rest position the money snaps back to whenever the mouse button is up and after the drag
    /// stage ends.
    /// </summary>
    public Transform qianObjpointdefult;

    /// <summary>
    /// Upper bound on the loan rate for each Panel3 row, read by row index. The form must have no
    /// more rows than this array has entries.
    /// </summary>
    private float[] interestMaxs = { 0.08f, 0.075f, 0.095f, 0.08f, 0.08f, 0.07f, 0.075f, 0.08f, 0.08f, 0.08f, 0.100f, 0.100f, 0.1f, 0.100f, 0.1f, 0.06f, 0.06f, 0.06f, 0.06f, 0.065f };

    public RawImage moveMoneyImage;
    /// <summary>
    /// While true, Update keeps calling UIShare on the drag hint image.
    /// </summary>
    private bool _moveMoneyImageShare = false;

    public GameObject Cunqian_moneyandqianziCameraAnimator2;


    //贷款动画
    public GameObject Daikuan_kehuAnimator0;



    /// <summary>
    /// 获取界面上的所有对象
    /// </summary>
    public void JinRongScenarioFourUIs()
    {
        //获取主面板
        if (Panel0Text == null)
        {
            // The four main panels are found by name only when they were not assigned in the
            // inspector. Every reference below is always found again, replacing any inspector
            // value.
            Panel0Text = base.gameObject.transform.Find("Panel0Text").gameObject;
        }

        if (Panel1 == null)
        {
            Panel1 = base.gameObject.transform.Find("Panel1").gameObject;
        }

        if (Panel2 == null)
        {
            Panel2 = base.gameObject.transform.Find("Panel2").gameObject;
        }

        if (Panel3 == null)
        {
            Panel3 = base.gameObject.transform.Find("Panel3").gameObject;
        }

        //获取对话面板
        TelltalkPanel = base.gameObject.transform.Find("TelltalkPanel").gameObject;
        // Both speaker panels use the same child layout: a masked portrait, a speaker name in
        // "Text" and the line itself in "tellText".
        Tellpanel1 = TelltalkPanel.transform.Find("Tellpanel1").gameObject;
        Tellpanel2 = TelltalkPanel.transform.Find("Tellpanel2").gameObject;
        Tellpanel1Tou = Tellpanel1.transform.Find("ImageMask/TouImage").GetComponent<RawImage>();
        Tellpanel2Tou = Tellpanel2.transform.Find("ImageMask/TouImage").GetComponent<RawImage>();
        Tellpanel1tex = Tellpanel1.transform.Find("tellText").GetComponent<Text>();
        Tellpanel2tex = Tellpanel2.transform.Find("tellText").GetComponent<Text>();
        Tellpanel1toutex = Tellpanel1.transform.Find("Text").GetComponent<Text>();
        Tellpanel2toutex = Tellpanel2.transform.Find("Text").GetComponent<Text>();

        Panel2datawritePanel = Panel2.transform.Find("datawritePanel").gameObject;
        // The loan rows sit inside a scroll view, so their container is reached through
        // Viewport/Content, unlike the deposit rows.
        Panel3datawritePanel = Panel3.transform.Find("Viewport/Content/datawritePanel").gameObject;

        readjustment = Panel3.transform.Find("readjustment").gameObject;
        zhuajiaUI = readjustment.transform.Find("RawImage/zhuanjia").gameObject;
        pass = Panel3.transform.Find("pass").gameObject;

        readjustmentBtn = readjustment.transform.Find("RawImage/rebtn").GetComponent<Button>();
        tiaoguoBtn = zhuajiaUI.transform.Find("Button").GetComponent<Button>();
        passBtn = pass.transform.Find("RawImage/passbtn").GetComponent<Button>();
        // Pass dialog button: settles the loan period with whatever rows passed, then closes the
        // dialog.
        passBtn.onClick.AddListener(delegate ()
        {
            Sumloanmoney();
            pass.gameObject.SetActive(false);
        });

        // Readjust only closes the dialog so the player can edit rates and press approval again;
        // nothing is totalled.
        readjustmentBtn.onClick.AddListener(delegate ()
        {
            readjustment.gameObject.SetActive(false);
        });

        // Skip, shown on the expert panel, closes the readjustment dialog and settles the loans
        // immediately, as passBtn does.
        tiaoguoBtn.onClick.AddListener(delegate ()
        {
            readjustment.gameObject.SetActive(false);
            Sumloanmoney();

        });
        //界面按钮
        //获取第一界面按钮
        depositBtn = Panel1.transform.Find("depositBtn").GetComponent<Button>();
        depositBtn.onClick.AddListener(delegate ()
        {
            _depositorloan = depositorloan.deposit;
            deposit_Onclick();
        });

        ////获取第2.3界面按钮
        deposittrueBtn = Panel2.transform.Find("deposittrueBtn").GetComponent<Button>();
        // The order matters. The deposit totals must be stored before the loan stage, because
        // Quekou later adds _depositallmouthmoney alongside the loan bucket. The approval counter
        // is cleared so the loan form gets its three rounds. The mode is flipped before
        // load_Onclick so businessbtn continues the loan flow.
        deposittrueBtn.onClick.AddListener(delegate ()
        {
            Sumdepositmoney();
            Panel2.gameObject.SetActive(false);
            loanapprovalnum = 0;
            _depositorloan = depositorloan.loan;
            load_Onclick();

        });


        //获取第6界面按钮
        loanapprovalBtn = Panel3.transform.Find("Viewport/Content/approvalBtn").GetComponent<Button>();
        loanapprovalBtn.onClick.AddListener(delegate ()
        {
            Loaninterest_judge();
        });



        //获取玩家开户交流按钮
        businessbtn.onClick.AddListener(delegate ()
        {
            // Disabling the button and clearing the pulse flag stops the per-frame UIShare in
            // Update and prevents a second click from starting another coroutine. With the mode
            // still none, a click only does this.
            _isbusinessShare = false;
            businessbtn.interactable = false;

            if (_depositorloan == depositorloan.deposit)
            {
                businessbtn_depositOnclick();
            }
            else if (_depositorloan == depositorloan.loan)
            {
                businessbtn_loanOnclick();
            }
        });
    }

    /// <summary>
    /// 储蓄按钮
    /// </summary>
    public void deposit_Onclick()
    {
        // Entry from the deposit button: clears any leftover cut-scene actors and cameras, hides
        // the choice panel and the president's idle actor, and then switches to the first
        // sub-scene.
        Animatordefult();
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager._IsfirstTime = false;
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioFour1DefultCamera.gameObject.SetActive(false);
        Panel1.gameObject.SetActive(false);
        HZAnimators2.gameObject.SetActive(false);
        StarttoScenarioFourto1();
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.SetActivetoTween(SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.plotdescriptionPanel, true);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.set_planGound();
    }


    /// <summary>
    /// 贷款按钮
    /// </summary>
    public void load_Onclick()
    {
        // Loan counterpart of deposit_Onclick; it runs right after the deposit form is confirmed
        // and switches to the second sub-scene.
        Animatordefult();
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager._IsfirstTime = false;
        Panel1.gameObject.SetActive(false);
        HZAnimators2.gameObject.SetActive(false);
        StarttoScenarioFourto2();
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.SetActivetoTween(SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.plotdescriptionPanel, true);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.set_planGound();
    }


    /// <summary>
    /// Puts the whole stage back into its hidden starting state. It relies on the references found
    /// by JinRongScenarioFourUIs, so it must run after them, as Start does.
    /// </summary>
    public void instancedefult()
    {
        businessbtn.interactable = true;

        moveMoneyobj.SetActive(false);
        moveMoneyImage.gameObject.SetActive(false);

        btnImage.gameObject.SetActive(false);

        Panel0Text.gameObject.SetActive(false);
        Panel1.gameObject.SetActive(false);
        Panel2.gameObject.SetActive(false);

        zhuajiaUI.gameObject.SetActive(false);
        readjustment.gameObject.SetActive(false);
        pass.gameObject.SetActive(false);
        Panel3.gameObject.SetActive(false);

        // The dialogue objects are only switched off when active; the children go first, then the
        // container.
        if (Tellpanel1.activeSelf == true)
        {
            Tellpanel1.gameObject.SetActive(false);
        }
        if (Tellpanel2.activeSelf == true)
        {
            Tellpanel2.gameObject.SetActive(false);
        }
        if (TelltalkPanel.activeSelf == true)
        {
            TelltalkPanel.gameObject.SetActive(false);
        }

        SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioFour1DefultCamera.gameObject.SetActive(false);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioFour2DefultCamera.gameObject.SetActive(false);

        loanapprovalnum = 0;
    }

    /// <summary>
    /// Deactivates the scenario cameras and every counter cut-scene actor from either flow, so a
    /// new flow starts without actors left over from the previous one.
    /// </summary>
    public void Animatordefult()
    {
        if (SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioFour1DefultCamera.gameObject.activeSelf == true)
        {
            SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioFour1DefultCamera.gameObject.SetActive(false);
        }
        if (SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioFour2DefultCamera.gameObject.activeSelf == true)
        {
            SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioFour2DefultCamera.gameObject.SetActive(false);
        }


        if (Cunqian_chenjinliAnimator2.activeSelf == true)
        {
            Cunqian_chenjinliAnimator2.gameObject.SetActive(false);
        }
        if (Cunqian_qiandanobj.activeSelf == true)
        {
            Cunqian_qiandanobj.gameObject.SetActive(false);
        }
        if (Cunqian_kehuAnimator0.activeSelf == true)
        {
            Cunqian_kehuAnimator0.gameObject.SetActive(false);
        }
        if (Cunqian_guiyuanAnimator1.activeSelf == true)
        {
            Cunqian_guiyuanAnimator1.gameObject.SetActive(false);
        }
        if (Cunqian_moneyandqianziCameraAnimator2.activeSelf == true)
        {
            Cunqian_moneyandqianziCameraAnimator2.gameObject.SetActive(false);
        }

        if (Daikuan_kehuAnimator0.activeSelf == true)
        {
            Daikuan_kehuAnimator0.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 切换至场景四储蓄期数1
    /// </summary>
    public void StarttoScenarioFourto1()
    {
        // Records the current sub-scene in the static ExperienceScenecode before the plot
        // description is refreshed and tweened in.
        ExperienceScenecode._experienceScene = ExperienceScene.Scene4to1;
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioFour1DefultCamera.gameObject.SetActive(false);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioFour2DefultCamera.gameObject.SetActive(true);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.SetPloDescription();
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.SetActivetoTween(SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.plotdescriptionPanel, true);

        // The progress counter moves forward only from 5 or 10. For example, 5 becomes 6, and a
        // repeated call at 6 matches neither branch and leaves it unchanged.
        if (Planrecord.Allplannum == 5)
        {
            Planrecord.Allplannum++;
        }
        else if (Planrecord.Allplannum == 10)
        {
            Planrecord.Allplannum++;
        }
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.set_planGound();
    }

    /// <summary>
    /// 切换至场景四储蓄期数2
    /// </summary>
    public void StarttoScenarioFourto2()
    {
        ExperienceScenecode._experienceScene = ExperienceScene.Scene4to2;
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioFour1DefultCamera.gameObject.SetActive(false);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioFour2DefultCamera.gameObject.SetActive(true);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.SetPloDescription();
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.SetActivetoTween(SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.plotdescriptionPanel, true);

        // The loan sub-scene moves forward only from 6 or 11, so the counter advances when the
        // deposit step came first: 5 becomes 6 here via StarttoScenarioFourto1, then 6 becomes 7.
        if (Planrecord.Allplannum == 6)
        {
            Planrecord.Allplannum++;
        }
        else if (Planrecord.Allplannum == 11)
        {
            Planrecord.Allplannum++;
        }
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.set_planGound();
    }

    public void StarttopresidentbankAnimators()
    {
        // Sets the president's sub-scene code and shows its plot description; it changes no
        // cameras or actors.
        ExperienceScenecode._experienceScene = ExperienceScene.Scene4to0;

        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.SetPloDescription();
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.SetActivetoTween(SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.plotdescriptionPanel, true);
    }

    public void Start_HangzhangxiafaAnimator()
    {
        StartCoroutine(Hangzhangxiafa());
    }

    // Start is called before the first frame update
    void Start()
    {
        JinRongScenarioFourUIs();

        instancedefult();
    }


    /// <summary>
    /// Starts the deposit opening: leaves the default camera, brings in the lobby manager and
    /// customer, and starts the timed dialogue.
    /// </summary>
    public void Start_depositAnimator()
    {
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioFour2DefultCamera.gameObject.SetActive(false);
        DatangjinliAnimator1.gameObject.SetActive(true);
        DatangkehuAnimators0.gameObject.SetActive(true);
        FollowKehuUI.shake = true;
        StartCoroutine(DepositOpen1());
    }

    /// <summary>
    /// 玩家开户交流按钮点击
    /// </summary>
    public void businessbtn_depositOnclick()
    {
        // The lobby actors are swapped for the walking customer, and DepositOpen2 waits for that
        // walk before switching to the counter view.
        DatangkehuAnimators0.gameObject.SetActive(false);
        DatangjinliAnimator1.gameObject.SetActive(false);
        MovekehuAnimators2.gameObject.SetActive(true);
        StartCoroutine(DepositOpen2());
    }

    /// <summary>
    /// Same opening as the deposit flow, but it runs LoanOpen1.
    /// </summary>
    public void Start_loanAnimator()
    {
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioFour2DefultCamera.gameObject.SetActive(false);
        DatangjinliAnimator1.gameObject.SetActive(true);
        DatangkehuAnimators0.gameObject.SetActive(true);
        FollowKehuUI.shake = true;
        StartCoroutine(LoanOpen1());
    }

    /// <summary>
    /// 贷款玩家开户交流按钮
    /// </summary>
    public void businessbtn_loanOnclick()
    {
        DatangkehuAnimators0.gameObject.SetActive(false);
        DatangjinliAnimator1.gameObject.SetActive(false);
        MovekehuAnimators2.gameObject.SetActive(true);
        StartCoroutine(LoanOpen2());
    }

    /// <summary>
    /// Timeline: 6 seconds of intro text with the first clip, then 14 seconds of the president's
    /// speech with the idle actor. After that Panel1 offers the deposit button, so the stage starts
    /// about 20 seconds after this coroutine.
    /// </summary>
    public IEnumerator Hangzhangxiafa()
    {
        Panel0Text.gameObject.SetActive(true);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._audioManager.PlayScenarioFourAudio(0);
        HZAnimators1.gameObject.SetActive(true);
        yield return new WaitForSeconds(6f);
        Panel0Text.gameObject.SetActive(false);

        TelltalkPanel.gameObject.SetActive(true);
        Tellpanel1.gameObject.SetActive(true);
        Tellpanel1Tou.texture = HangzhangTou;
        Tellpanel1toutex.text = "行长";
        Tellpanel1tex.text = "目前我们银行面临着比较严重的流动性缺口，这个问题不解决，将影响我行的发展甚至引发危机。目前总行已经下发了这个月的业绩指标。";
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._audioManager.PlayScenarioFourAudio(1);

        HZAnimators1.gameObject.SetActive(false);
        HZAnimators2.gameObject.SetActive(true);
        yield return new WaitForSeconds(14f);

        TelltalkPanel.gameObject.SetActive(false);
        Tellpanel1.gameObject.SetActive(false);
        Panel1.gameObject.SetActive(true);
    }

    /// <summary>
    /// 储蓄开始
    /// </summary>
    public IEnumerator DepositOpen1()
    {
        // Each wait is matched to the clip just played. The button appears 4.2 + 3.3 + 2 + 2.42 =
        // 11.92 seconds after start.
        yield return new WaitForSeconds(4.2f);
        TelltalkPanel.gameObject.SetActive(true);
        Tellpanel2.gameObject.SetActive(true);
        Tellpanel2Tou.texture = DatangjingliTou;
        Tellpanel2toutex.text = "大堂经理";
        Tellpanel2tex.text = "您好，请问有什么可以帮到您的吗？";
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._audioManager.PlayScenarioFourAudio(2);

        yield return new WaitForSeconds(3.3f);

        FollowKehuUI.shake = false;
        Tellpanel2.gameObject.SetActive(false);
        Tellpanel1.gameObject.SetActive(true);
        Tellpanel1Tou.texture = KeHuTou;
        Tellpanel1toutex.text = "客户";
        Tellpanel1tex.text = "我想存笔钱。";
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._audioManager.PlayScenarioFourAudio(3);

        yield return new WaitForSeconds(2f);

        Tellpanel1.gameObject.SetActive(false);
        Tellpanel2.gameObject.SetActive(true);
        Tellpanel2tex.text = "好的，我先帮您取个号。";
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._audioManager.PlayScenarioFourAudio(4);

        yield return new WaitForSeconds(2.42f);

        Tellpanel2.gameObject.SetActive(false);
        TelltalkPanel.gameObject.SetActive(false);

        //业务开户


        btnImage.gameObject.SetActive(true);
        businessImage.gameObject.SetActive(true);

        // Re-enables the button that the previous businessbtn click disabled.
        if (businessbtn.interactable == false)
        {
            businessbtn.interactable = true;
        }
        // The sharpImage pulse runs for a fixed 3 seconds. The business button pulse continues in
        // Update until it is clicked.
        _isPingShare = true;
        _isbusinessShare = true;
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.UIShare(sharpImage, _isPingShare);
        yield return new WaitForSeconds(3f);
        _isPingShare = false;
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.UIShare(sharpImage, _isPingShare);
    }

    /// <summary>
    /// 储蓄开始2
    /// </summary>
    public IEnumerator DepositOpen2()
    {
        // The 7-second wait covers the customer's walk to the counter before the close-up camera
        // and counter actors replace the walking actor.
        yield return new WaitForSeconds(7f);
        Cunqian_tellCamera0.gameObject.SetActive(true);
        MovekehuAnimators2.gameObject.SetActive(false);
        Cunqian_kehuAnimator0.gameObject.SetActive(true);
        Cunqian_guiyuanAnimator1.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);

        TelltalkPanel.gameObject.SetActive(true);
        Tellpanel1.gameObject.SetActive(true);
        Tellpanel1tex.text = "我打算存笔钱，但有时候需要取出来使用，所以打算存活期。";
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._audioManager.PlayScenarioFourAudio(5);

        yield return new WaitForSeconds(7.8f);

        Tellpanel1.gameObject.SetActive(false);
        Tellpanel2.gameObject.SetActive(true);
        // The teller's portrait and name are set when the teller first speaks; Tellpanel1 still
        // holds the customer set in DepositOpen1.
        Tellpanel2Tou.texture = GuiyuanTou;
        Tellpanel2toutex.text = "柜员";
        Tellpanel2tex.text = "我们这边有个方案，期限2年，利息0.1，这样您的收益会更高一点，您觉得如何？";
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._audioManager.PlayScenarioFourAudio(6);

        yield return new WaitForSeconds(9f);

        Tellpanel2.gameObject.SetActive(false);
        Tellpanel1.gameObject.SetActive(true);
        Tellpanel1tex.text = "听起来不错，那麻烦帮我办理下吧。";
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._audioManager.PlayScenarioFourAudio(7);

        yield return new WaitForSeconds(4.3f);

        Tellpanel1.gameObject.SetActive(false);
        // Animator bool that plays the customer's hand-over; the camera change waits 4.5 seconds
        // for it.
        Cunqian_kehuAnimator.SetBool("isgeiqian", true);

        yield return new WaitForSeconds(4.5f);

        // Switches to the camera that Update raycasts from. It shows the money, grows the hint
        // image from its shrunken scale over 0.5 seconds, and starts pulsing it.
        Cunqian_tellCamera0.gameObject.SetActive(false);
        Cunqian_movemoneyCamera1.gameObject.SetActive(true);
        if (moveMoneyobj != null)
        {
            moveMoneyobj.SetActive(true);
        }
        if (!moveMoneyImage.gameObject.activeSelf)
        {
            moveMoneyImage.gameObject.SetActive(true);
        }
        moveMoneyImage.transform.DOScale(Vector3.one, 0.5f);
        _moveMoneyImageShare = true;
    }

    /// <summary>
    /// 储蓄开始3
    /// </summary>
    public IEnumerator DepositOpen3()
    {
        // Ends the drag stage. Setting isdrage to false and returning the money to its rest
        // position before hiding it means a later drag starts clean.
        isdrage = false;
        moveMoneyImage.transform.DOScale(Vector3.zero, 0.2f);
        _moveMoneyImageShare = false;

        moveMoneyobj.transform.position = qianObjpointdefult.position;//还原钱的位置

        if (moveMoneyobj != null)
        {
            moveMoneyobj.gameObject.SetActive(false);
        }

        // Each animator bool is set, held for the wait that follows, and then cleared, so the next
        // state is free to play.
        Cunqian_diancaojiAnimator.SetBool("isDiancao", true);

        yield return new WaitForSeconds(6f);

        Cunqian_movemoneyCamera1.gameObject.SetActive(false);
        Cunqian_moneyandqianziCameraAnimator2.gameObject.SetActive(true);

        Cunqian_diancaojiAnimator.SetBool("isDiancao", false);
        Cunqian_guiyuanAnimator.SetBool("isdicundan", true);

        yield return new WaitForSeconds(4.5f);

        Cunqian_qiandanobj.gameObject.SetActive(true);
        Cunqian_kehuAnimator.SetBool("isqianzi", true);
        Cunqian_chenjinliAnimator2.gameObject.SetActive(true);

        yield return new WaitForSeconds(4f);

        Cunqian_guiyuanAnimator.SetBool("isdicundan", false);
        Cunqian_guiyuanAnimator.SetBool("isdiqian", true);
        Cunqian_chenjinliAnimator.SetBool("isshouqian", true);

        yield return new WaitForSeconds(3.5f);

        Cunqian_guiyuanAnimator.SetBool("isdiqian", false);
        Cunqian_chenjinliAnimator.SetBool("isshouqian", false);
        Cunqian_guiyuanAnimator.SetBool("isdika", true);

        yield return new WaitForSeconds(3f);

        Cunqian_guiyuanAnimator.SetBool("isdika", false);

        // Panel2 is shown before deposit_Defult, so each row's rate and term are reset when the
        // form appears.
        Panel2.SetActive(true);

        deposit_Defult();
    }

    /// <summary>
    /// 贷款开始
    /// </summary>
    public IEnumerator LoanOpen1()
    {
        // Same timeline as DepositOpen1 with the loan request. The customer's line is held 4.5
        // seconds instead of 2, and it ends with the same button pulse.
        yield return new WaitForSeconds(4.2f);
        TelltalkPanel.gameObject.SetActive(true);
        Tellpanel2.gameObject.SetActive(true);
        Tellpanel2Tou.texture = DatangjingliTou;
        Tellpanel2toutex.text = "大堂经理";
        Tellpanel2tex.text = "您好，请问有什么可以帮到您的吗？";
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._audioManager.PlayScenarioFourAudio(2);

        yield return new WaitForSeconds(3.3f);

        FollowKehuUI.shake = false;
        Tellpanel2.gameObject.SetActive(false);
        Tellpanel1.gameObject.SetActive(true);
        Tellpanel1Tou.texture = KeHuTou;
        Tellpanel1toutex.text = "客户";
        Tellpanel1tex.text = "我想要借一笔款，请问我需要怎么做？";
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._audioManager.PlayScenarioFourAudio(8);

        yield return new WaitForSeconds(4.5f);

        Tellpanel1.gameObject.SetActive(false);
        Tellpanel2.gameObject.SetActive(true);
        Tellpanel2tex.text = "好的，我先帮您取个号。";
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._audioManager.PlayScenarioFourAudio(4);

        yield return new WaitForSeconds(2.42f);

        Tellpanel2.gameObject.SetActive(false);
        TelltalkPanel.gameObject.SetActive(false);


        btnImage.gameObject.SetActive(true);
        businessImage.gameObject.SetActive(true);

        if (businessbtn.interactable == false)
        {
            businessbtn.interactable = true;
        }

        _isPingShare = true;
        _isbusinessShare = true;
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.UIShare(sharpImage, _isPingShare);
        yield return new WaitForSeconds(3f);
        _isPingShare = false;
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.UIShare(sharpImage, _isPingShare);
    }

    /// <summary>
    /// 贷款开始2
    /// </summary>
    public IEnumerator LoanOpen2()
    {
        yield return new WaitForSeconds(7f);
        Cunqian_tellCamera0.gameObject.SetActive(true);
        MovekehuAnimators2.gameObject.SetActive(false);
        Daikuan_kehuAnimator0.gameObject.SetActive(true);
        Cunqian_guiyuanAnimator1.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);

        TelltalkPanel.gameObject.SetActive(true);
        Tellpanel1.gameObject.SetActive(true);
        // The customer asks to borrow 10,000, to be repaid after half a year.
        Tellpanel1tex.text = "你好我想借1万，半年之后归还。";
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._audioManager.PlayScenarioFourAudio(9);

        yield return new WaitForSeconds(4.2f);

        Tellpanel1.gameObject.SetActive(false);
        Tellpanel2.gameObject.SetActive(true);
        Tellpanel2Tou.texture = GuiyuanTou;
        Tellpanel2toutex.text = "柜员";
        Tellpanel2tex.text = "您好，请出示您的身份证、户口本、收入证明……";
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._audioManager.PlayScenarioFourAudio(10);

        // After the teller's line there is 4 more seconds with no dialogue before the close-up
        // ends.
        yield return new WaitForSeconds(5f);

        Tellpanel2.gameObject.SetActive(false);

        yield return new WaitForSeconds(4f);

        // Leaves the close-up for the default camera and opens the loan form with every row reset
        // by loan_Defult.
        Cunqian_tellCamera0.gameObject.SetActive(false);

        Cunqian_guiyuanAnimator1.gameObject.SetActive(false);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance.ScenarioFour2DefultCamera.gameObject.SetActive(true);
        Panel3.SetActive(true);
        loan_Defult();

    }

    private void Update()
    {
        // The raycast runs only while not dragging, so the grabbed object and its offset stay
        // fixed for the whole drag. Only colliders tagged "Money" are taken, and the hit object
        // replaces moveMoneyobj.
        if (!isdrage)
        {
            //射线检测
            Ray ray = Cunqian_movemoneyCamera1.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject.tag == "Money")
                {
                    moveMoneyobj = hit.collider.gameObject;

                    screenSpace = Cunqian_movemoneyCamera1.WorldToScreenPoint(moveMoneyobj.transform.position);
                    // The cursor is projected at the money's own screen depth, so the offset is a
                    // pure in-plane difference.
                    offset = moveMoneyobj.transform.position - Cunqian_movemoneyCamera1.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));
                }
            }
        }

        // Holding the left button moves the money with the cursor, offset included, at its
        // original depth. Releasing snaps it back to qianObjpointdefult, so it can only be moved
        // while the button is held.
        if (moveMoneyobj != null && moveMoneyobj.activeSelf)
        {
            if (Input.GetMouseButton(0))
            {
                var _position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
                Vector3 position = Cunqian_movemoneyCamera1.ScreenToWorldPoint(_position) + offset;
                moveMoneyobj.transform.position = position;
                isdrage = true;
            }
            else
            {
                moveMoneyobj.transform.position = qianObjpointdefult.position;
                isdrage = false;
            }
        }

        // Both share flags restart UIShare every frame while set; their owners clear them to stop
        // the pulse.
        if (_isbusinessShare)
        {
            SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.UIShare(businessImage, _isbusinessShare);
        }
        if (_moveMoneyImageShare)
        {
            SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager.UIShare(moveMoneyImage, _moveMoneyImageShare);
        }
    }

    /// <summary>
    /// 储蓄类型
    /// </summary>
    public void typevalue(Text text)
    {
        string typename = text.text;

        Text interestText = text.transform.parent.parent.Find("interestText").GetComponent<Text>();
        Dropdown _dateDropdown = text.transform.parent.parent.Find("dateDropdown").GetComponent<Dropdown>();

        switch (typename)
        {
            case "活期":
                _dateDropdown.interactable = false;
                _dateDropdown.captionText.text = "";
                interestText.text = "0.035";
                break;
            // 整存 resets the term to the first option and sets the rate from it. Only a first
            // option of "1个月" or "12个月" sets a rate; any other leaves the previous rate text.
            case "整存":
                _dateDropdown.interactable = true;
                _dateDropdown.value = 0;
                _dateDropdown.captionText.text = _dateDropdown.options[0].text;
                if (_dateDropdown.options[0].text == "1个月")
                {
                    interestText.text = "0.01";
                }
                else if ((_dateDropdown.options[0].text == "12个月"))
                {
                    interestText.text = "0.015";
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 储蓄期限
    /// </summary>
    public void Finddeadlinevalue(Text text1)
    {
        // Sets the row's rate from the chosen term, for example "24个月" to 0.021. A term not listed
        // leaves the rate text unchanged.
        string typename = text1.text;
        Text interestText = text1.transform.parent.parent.Find("interestText").GetComponent<Text>();

        switch (typename)
        {
            case "1个月":
                interestText.text = "0.01";
                break;
            case "6个月":
                interestText.text = "0.013";
                break;
            case "12个月":
                interestText.text = "0.015";
                break;
            case "24个月":
                interestText.text = "0.021";
                break;
            case "36个月":
                interestText.text = "0.0275";
                break;
            case "48个月":
                interestText.text = "0.03";
                break;
            case "60个月":
                interestText.text = "0.035";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 储蓄界面初始化
    /// </summary>
    public void deposit_Defult()
    {
        // Puts every deposit row back to 整存 with its first term. The caption text is written
        // directly rather than left to the dropdown.
        for (int i = 0; i < Panel2datawritePanel.transform.childCount; i++)
        {
            Text interestText = Panel2datawritePanel.transform.GetChild(i).Find("interestText").GetComponent<Text>();
            Dropdown typeDropdown = Panel2datawritePanel.transform.GetChild(i).Find("typeDropdown").GetComponent<Dropdown>();
            Dropdown dateDropdown = Panel2datawritePanel.transform.GetChild(i).Find("dateDropdown").GetComponent<Dropdown>();

            typeDropdown.value = 0;
            typeDropdown.captionText.text = "整存";

            dateDropdown.value = 0;
            dateDropdown.captionText.text = dateDropdown.options[0].text;
            // Only a first term of "1个月" or "24个月" sets the rate here; other first terms keep
            // whatever rate text the row already had.
            if (dateDropdown.captionText.text == "1个月")
            {
                interestText.text = "0.01";
            }
            else if (dateDropdown.captionText.text == "24个月")
            {
                interestText.text = "0.021";
            }
        }
    }


    /// <summary>
    /// 贷款变化调整
    /// </summary>
    public void LoanmoneyChange(Text _text)
    {
        // Derives a row's adjusted amount from its original amount in moneyText. For example,
        // 10000 with "20%" gives 2000, "50%" gives 5000, and "不调整" copies 10000. float.Parse
        // throws if moneyText is not a number.
        string typename = _text.text;
        Text moneyText = _text.transform.parent.parent.Find("moneyText").GetComponent<Text>();
        Text changemoneyText = _text.transform.parent.parent.Find("changemoneyText").GetComponent<Text>();

        float _overmoney = float.Parse(moneyText.text);

        switch (typename)
        {
            case "不调整":
                changemoneyText.text = _overmoney.ToString();
                break;
            case "20%":
                changemoneyText.text = ((_overmoney * 0.2f)).ToString();
                break;
            case "50%":
                changemoneyText.text = ((_overmoney * 0.5f)).ToString();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 贷款利率审核判断
    /// </summary>
    public void Loaninterest_judge()
    {
        // Allows at most three rounds; once loanapprovalnum reaches 3, clicks do nothing.
        if (loanapprovalnum <= 2)
        {
            int passnum = 0;
            for (int i = 0; i < Panel3datawritePanel.transform.childCount; i++)
            {
                InputField interestTextInputField = Panel3datawritePanel.transform.GetChild(i).GetComponentInChildren<InputField>();
                Text examineText = Panel3datawritePanel.transform.GetChild(i).Find("examineText").GetComponent<Text>();

                // A row passes only when its rate is entered and 0 < rate ≤ its cap. With a cap of
                // 0.095, 0.09 passes while 0.1 or 0 fails; an empty field fails. Non-numeric text
                // makes float.Parse throw.
                if (interestTextInputField.text != string.Empty)
                {
                    float _value = float.Parse(interestTextInputField.text);

                    if (interestMaxs[i] >= _value && _value > 0)
                    {
                        examineText.text = "通过";
                        examineText.color = Color.green;
                        passnum++;
                    }
                    else
                    {
                        examineText.text = "不通过";
                        examineText.color = Color.red;
                    }
                }
                else
                {
                    examineText.text = "不通过";
                    examineText.color = Color.red;
                }
            }

            // Stops at the first failing row, so a round adds at most one to loanapprovalnum. For
            // example, three failing rounds give 1 (readjust), 2 (readjust), then 3 (pass dialog),
            // and a fourth click is ignored.
            for (int i = 0; i < Panel3datawritePanel.transform.childCount; i++)
            {
                Text examineText = Panel3datawritePanel.transform.GetChild(i).Find("examineText").GetComponent<Text>();

                if (examineText.text == "不通过")
                {
                    loanapprovalnum++;
                    if (loanapprovalnum >= 3)
                    {
                        pass.gameObject.SetActive(true);
                        if (SingletonByMonoBehaviour<JinRongExperienceManager>.instance.expectNum == 1)
                        {                         
                            passBtn.GetComponentInChildren<Text>().text = "进入末期风险";
                        }
                    }
                    else
                    {
                        readjustment.gameObject.SetActive(true);
                        // The expert panel with its skip button appears only when specialistChoose
                        // is 1.
                        if (Planrecord.specialistChoose == 1)
                        {
                            zhuajiaUI.gameObject.SetActive(true);
                        }
                    }
                    break;
                }
            }

            // The pass dialog also opens when 20 rows pass, and the button is relabelled the same
            // way when expectNum is 1.
            if (passnum >= 20)
            {
                pass.gameObject.SetActive(true);
                if (SingletonByMonoBehaviour<JinRongExperienceManager>.instance.expectNum == 1)
                {
                    passBtn.GetComponentInChildren<Text>().text = "进入末期风险";
                }
            }
        }

    }

    /// <summary>
    /// 贷款界面初始化
    /// </summary>
    public void loan_Defult()
    {
        // Resets every loan row: no amount change, adjusted amount equal to the original, rate
        // cleared and locked, and status "不通过" in black so the verdict colour shows only after a
        // round.
        for (int i = 0; i < Panel3datawritePanel.transform.childCount; i++)
        {
            Text moneyText = Panel3datawritePanel.transform.GetChild(i).Find("moneyText").GetComponent<Text>();
            Text changemoneyText = Panel3datawritePanel.transform.GetChild(i).Find("changemoneyText").GetComponent<Text>();

            Dropdown moneychangeDropdown = Panel3datawritePanel.transform.GetChild(i).Find("moneychangeDropdown").GetComponent<Dropdown>();

            InputField interestTextInputField = Panel3datawritePanel.transform.GetChild(i).Find("interestTextInputField").GetComponent<InputField>();

            Text examineText = Panel3datawritePanel.transform.GetChild(i).Find("examineText").GetComponent<Text>();

            RawImage line = Panel3datawritePanel.transform.GetChild(i).Find("line").GetComponent<RawImage>();

            moneychangeDropdown.value = 0;
            moneychangeDropdown.captionText.text = "不调整";
            changemoneyText.text = moneyText.text;
            interestTextInputField.text = string.Empty;
            interestTextInputField.interactable = false;

            examineText.text = "不通过";
            examineText.color = Color.black;

            line.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Unlocks a row's rate field; a row's rate can only be typed after this.
    /// </summary>
    public void loan_truebtnOn_click(InputField _inputField)
    {
        if (!_inputField.interactable)
        {
            _inputField.interactable = true;
        }
    }

    /// <summary>
    /// Locks the rate field and shows the row's "line" image, which is found beside the field in
    /// the same row.
    /// </summary>
    public void loan_falsebtnOn_click(InputField _inputField)
    {
        if (_inputField.interactable)
        {
            _inputField.interactable = false;
        }
        RawImage line = _inputField.transform.parent.Find("line").GetComponent<RawImage>();
        line.gameObject.SetActive(true);
    }


    /// <summary>
    /// 贷款期数数据统计
    /// </summary>
    public void Sumloanmoney()
    {
        // The current loan total becomes last period's before it is zeroed. The bucket and record
        // list are rebuilt, so repeated calls never double count.
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._loanlate = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._loan;
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._loan = 0;
        _loanallmouthmoney = new Allmouthmoney();
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata.allloandataArr = new List<A_loandata>();

        for (int i = 0; i < Panel3datawritePanel.transform.childCount; i++)
        {
            A_loandata _depositdata = new A_loandata();

            Text examineText = Panel3datawritePanel.transform.GetChild(i).Find("examineText").GetComponent<Text>();
            Text changemoneyText = Panel3datawritePanel.transform.GetChild(i).Find("changemoneyText").GetComponent<Text>();
            Text dateText = Panel3datawritePanel.transform.GetChild(i).Find("dateText").GetComponent<Text>();
            Dropdown moneychangeDropdown = Panel3datawritePanel.transform.GetChild(i).Find("moneychangeDropdown").GetComponent<Dropdown>();

            // Amounts come from the adjusted amount, so a "20%" choice makes 10000 count as 2000.
            float moneyvalue = float.Parse(changemoneyText.text);

            InputField interestTextInputField = Panel3datawritePanel.transform.GetChild(i).Find("interestTextInputField").GetComponent<InputField>();

            // Only passed rows count. For example, 10000 at 0.08 on "6个月" subtracts 10000 from
            // mouth6, adds 10000 to _loan and adds 800 to _weightedcapitaluse. A term not listed
            // still counts in _loan but in no bucket.
            if (examineText.text == "通过")
            {
                // The rate is read from the field's displayed text component rather than its text
                // property.
                float interestvalue = float.Parse(interestTextInputField.textComponent.text);
                float interestuse = moneyvalue * interestvalue;

                if (dateText.text == "1个月")
                {
                    _loanallmouthmoney.mouth1 = _loanallmouthmoney.mouth1 - moneyvalue;
                }
                else if (dateText.text == "3个月")
                {
                    _loanallmouthmoney.mouth3 = _loanallmouthmoney.mouth3 - moneyvalue;
                }
                else if (dateText.text == "6个月")
                {
                    _loanallmouthmoney.mouth6 = _loanallmouthmoney.mouth6 - moneyvalue;
                }
                else if (dateText.text == "12个月")
                {
                    _loanallmouthmoney.mouth12 = _loanallmouthmoney.mouth12 - moneyvalue;
                }
                else if (dateText.text == "24个月")
                {
                    _loanallmouthmoney.mouth24 = _loanallmouthmoney.mouth24 - moneyvalue;
                }
                else if (dateText.text == "36个月")
                {
                    _loanallmouthmoney.mouth36 = _loanallmouthmoney.mouth36 - moneyvalue;
                }
                else if (dateText.text == "48个月")
                {
                    _loanallmouthmoney.mouth48 = _loanallmouthmoney.mouth48 - moneyvalue;
                }
                else if (dateText.text == "60个月")
                {
                    _loanallmouthmoney.mouth60 = _loanallmouthmoney.mouth60 - moneyvalue;
                }
                else if (dateText.text == "120个月")
                {
                    _loanallmouthmoney.mouth120 = _loanallmouthmoney.mouth120 - moneyvalue;
                }
                else if (dateText.text == "180个月")
                {
                    _loanallmouthmoney.mouth180 = _loanallmouthmoney.mouth180 - moneyvalue;
                }
                else if (dateText.text == "240个月")
                {
                    _loanallmouthmoney.mouth240 = _loanallmouthmoney.mouth240 - moneyvalue;
                }
                SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._loan += moneyvalue;
                SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._weightedcapitaluse += interestuse;

                _depositdata.interest_rate = interestvalue.ToString();
            }

            // Failed rows are still recorded with amount, change choice and status, but their
            // interest_rate is left unset.
            _depositdata.Overmoney = moneyvalue.ToString();
            _depositdata.Change = moneychangeDropdown.captionText.text;
            _depositdata.condition = examineText.text;

            SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata.allloandataArr.Add(_depositdata);
        }

        // Results are posted only when specialistChoose is 0, matching Sumdepositmoney and Quekou.
        if (Planrecord.specialistChoose == 0)
        {
            StartCoroutine(SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongServiceManager.Loan_Post(SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata));
        }
        // Quekou must follow the loan summing so the bucket just built is added to the gap before
        // computeAlldata runs.
        Quekou();
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance.computeAlldata();

        // With expectNum at 1 or more the game moves on to scenario five; below 1 it returns to
        // scenario one for another period.
        if (SingletonByMonoBehaviour<JinRongExperienceManager>.instance.expectNum >= 1)
        {
            SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager._IsfirstTime = false;
            SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager._jinRongScenarioFiveUI.StartscenarioFive();
            Debug.Log(SingletonByMonoBehaviour<JinRongExperienceManager>.instance.expectNum + "两期完成");
        }
        else if (SingletonByMonoBehaviour<JinRongExperienceManager>.instance.expectNum < 2)
        {
            SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager._IsfirstTime = false;
            SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager._jinRongScenarioOneUI.StarttoScenarioOne();
            Debug.Log(SingletonByMonoBehaviour<JinRongExperienceManager>.instance.expectNum + "下一期");
        }
        Daikuan_kehuAnimator0.gameObject.SetActive(false);
        Panel3.gameObject.SetActive(false);
    }

    /// <summary>
    /// 储蓄期数数据统计
    /// </summary>
    public void Sumdepositmoney()
    {
        // Deposit counterpart of Sumloanmoney, run when the deposit form is confirmed. It moves
        // the old total to _depositlate and rebuilds the bucket and list.
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._depositlate = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._deposit;
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._deposit = 0;
        _depositallmouthmoney = new Allmouthmoney();
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata.alldepositdataArr = new List<A_depositdata>();
        for (int i = 0; i < Panel2datawritePanel.transform.childCount; i++)
        {
            A_depositdata _depositdata = new A_depositdata();
            Text moneyText = Panel2datawritePanel.transform.GetChild(i).Find("moneyText").GetComponent<Text>();
            Text interestText = Panel2datawritePanel.transform.GetChild(i).Find("interestText").GetComponent<Text>();
            Dropdown dateDropdown = Panel2datawritePanel.transform.GetChild(i).Find("dateDropdown").GetComponent<Dropdown>();

            float moneyvalue = float.Parse(moneyText.text);
            float interestvalue = float.Parse(interestText.text);
            float interestuse = moneyvalue * interestvalue;

            // A blank term caption marks 活期: the row adds to _deposit but to no term bucket. For
            // example, 5000 on "12个月" at 0.015 adds 5000 to mouth12 and 75 to
            // _weightedsourcesoffunds.
            if (dateDropdown.captionText.text != string.Empty)
            {
                if (dateDropdown.captionText.text == "1个月")
                {
                    _depositallmouthmoney.mouth1 = _depositallmouthmoney.mouth1 + moneyvalue;
                }
                else if (dateDropdown.captionText.text == "6个月")
                {
                    _depositallmouthmoney.mouth6 = _depositallmouthmoney.mouth6 + moneyvalue;
                }
                else if (dateDropdown.captionText.text == "12个月")
                {
                    _depositallmouthmoney.mouth12 = _depositallmouthmoney.mouth12 + moneyvalue;
                }
                else if (dateDropdown.captionText.text == "24个月")
                {
                    _depositallmouthmoney.mouth24 = _depositallmouthmoney.mouth24 + moneyvalue;
                }
                else if (dateDropdown.captionText.text == "36个月")
                {
                    _depositallmouthmoney.mouth36 = _depositallmouthmoney.mouth36 + moneyvalue;
                }
                else if (dateDropdown.captionText.text == "48个月")
                {
                    _depositallmouthmoney.mouth48 = _depositallmouthmoney.mouth48 + moneyvalue;
                }
                else if (dateDropdown.captionText.text == "60个月")
                {
                    _depositallmouthmoney.mouth60 = _depositallmouthmoney.mouth60 + moneyvalue;
                }
                _depositdata.classify = "整存";
            }
            else
            {
                _depositdata.classify = "活期";
            }
            SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._deposit += moneyvalue;
            SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata._weightedsourcesoffunds += interestuse;

            _depositdata.deadline = dateDropdown.captionText.text;
            _depositdata.interest_rate = interestvalue.ToString();
            SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata.alldepositdataArr.Add(_depositdata);
        }

        if (Planrecord.specialistChoose == 0)
        {
            StartCoroutine(SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongServiceManager.Deposit_Post(SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata));
        }
    }

    /// <summary>
    /// 缺口计算
    /// </summary>
    public void Quekou()
    {
        // Adds this period's net per bucket to the running gap, deposits as positive and loans as
        // negative. For example, +5000 deposited and −8000 lent on 12 months change Defultmouth12
        // by −3000. Neither summing method writes day1 or day7, so those add whatever a fresh
        // Allmouthmoney holds.
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultday1 = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultday1 + (_loanallmouthmoney.day1 + _depositallmouthmoney.day1);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultday7 = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultday7 + (_loanallmouthmoney.day7 + _depositallmouthmoney.day7);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth1 = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth1 + (_loanallmouthmoney.mouth1 + _depositallmouthmoney.mouth1);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth3 = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth3 + (_loanallmouthmoney.mouth3 + _depositallmouthmoney.mouth3);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth6 = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth6 + (_loanallmouthmoney.mouth6 + _depositallmouthmoney.mouth6);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth12 = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth12 + (_loanallmouthmoney.mouth12 + _depositallmouthmoney.mouth12);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth24 = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth24 + (_loanallmouthmoney.mouth24 + _depositallmouthmoney.mouth24);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth36 = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth36 + (_loanallmouthmoney.mouth36 + _depositallmouthmoney.mouth36);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth48 = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth48 + (_loanallmouthmoney.mouth48 + _depositallmouthmoney.mouth48);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth60 = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth60 + (_loanallmouthmoney.mouth60 + _depositallmouthmoney.mouth60);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth120 = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth120 + (_loanallmouthmoney.mouth120 + _depositallmouthmoney.mouth120);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth180 = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth180 + (_loanallmouthmoney.mouth180 + _depositallmouthmoney.mouth180);
        SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth240 = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._defultallmouthliquiditygap.Defultmouth240 + (_loanallmouthmoney.mouth240 + _depositallmouthmoney.mouth240);

        if (Planrecord.specialistChoose == 0)
        {
            StartCoroutine(SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongServiceManager.fluiditycycle_Post(SingletonByMonoBehaviour<JinRongExperienceManager>.instance._indexdata));
        }
    }

    /// <summary>
    /// True while the money is held; it stops Update from raycasting and replacing the grabbed
    /// object.
    /// </summary>
    private bool isdrage = false;



    /// <summary>
    /// Per-period bucket sums, rebuilt by Sumloanmoney and Sumdepositmoney and read together by
    /// Quekou.
    /// </summary>
    private Allmouthmoney _loanallmouthmoney = new Allmouthmoney();

    private Allmouthmoney _depositallmouthmoney = new Allmouthmoney();
}
