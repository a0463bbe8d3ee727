/*
 * Drives a staged training flow: a navigation screen, paged theory study, a ten-question
 * randomized test, and an experience launcher. Planrecord.Allplannum works as a stage counter.
 * Schedule_set reads it on start to reopen the matching screen, and each transition changes it and
 * then calls set_planGound to redraw the progress strip. Test content is built by cloning template
 * objects into the question scroll view, and testDestory removes those clones. Question data and
 * scores live on JinRongServiceManager._questions, which questionchooseSet and tosubmitOnclick
 * share. CenterOnItem tweens either scroll view so a chosen child sits at the viewport centre.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using Selmerio.ui;

public class JinRongStartUIManager : MonoBehaviour
{
    public JinRongServiceManager jinRongServiceManager;

    public GameObject _overallnavigationPanel;
    public Button _FristBtn;
    public GameObject _TheoreticalknowledgePanel;
    public SelmerioScrollRect _ToogleScrollView;
    public GameObject _TheoreticalktestPanel;
    public Button _testBtn;
    public SelmerioScrollRect _QuestionScrollView;
    public GameObject _questionprefab;
    public GameObject _questiontoggleprefab;
    public Button __questionsubmitbtn;

    public GameObject _qualifiedPanel;
    public GameObject _disqualificationPanel;

    public Button nextbtn;
    public Button againstudybtn;
    public Button againtestbtn;
    public Button specialistBtn;

    public Text titleText;

    public GameObject _experiencescenePanel;
    public Button _beginsimulateBtn;

    public GameObject planPanel;
    public SelmerioScrollRect planGroundscrollview;

    /// <summary>
    /// Holds the most recently drawn question index while rangeNumber fills the list.
    /// </summary>
    private int rangeNumbers = 0;

    public Button leftbtn;
    public Button rightbtn;
    /// <summary>
    /// Holds the number of page toggles under the study scroll view, cached once in Start.
    /// </summary>
    private int tooglenum;
    /// <summary>
    /// Holds the current study page, 1-based. tooglecontrol matches it against toggle names with
    /// the "Toogle" prefix removed.
    /// </summary>
    private int thistooglenum=1;
   
    /// <summary>
    /// Awake runs before Start, so the manager reference is ready when Start calls Schedule_set and
    /// testPanel.
    /// </summary>
    private void Awake()
    {
        jinRongServiceManager = GameObject.Find("SeverManager").GetComponent<JinRongServiceManager>();
    }

    /// <summary>
    /// Every lookup below uses a fixed hierarchy path, so renaming a child in the scene breaks it.
    /// instancedefult must follow the lookups, and Schedule_set must follow instancedefult, because
    /// it re-activates the panels that instancedefult hides.
    /// </summary>
    void Start()
    {
        //_overallnavigationPanel 总界面  ScrollView 计划界面  testRoom 考核界面
        _overallnavigationPanel = transform.Find("overallnavigationPanel").gameObject;
        planPanel = transform.Find("planPanel").gameObject;
        planGroundscrollview = planPanel.transform.Find("ScrollView").GetComponent<SelmerioScrollRect>();
        //overallnavigationPanel界面  FristBtn 开始理论学习按钮
        _FristBtn = _overallnavigationPanel.transform.Find("RawImage/FristBtn").GetComponent<Button>();
        _FristBtn.onClick.AddListener(() =>
        {
            _overallnavigationPanel.SetActive(false);
            _TheoreticalknowledgePanel.SetActive(true);
            planPanel.gameObject.SetActive(true);
            _TheoreticalknowledgePanel.transform.GetChild(0).GetChild(2).GetChild(0).gameObject.SetActive(true);
            // The stage counter is raised before the redraw so the progress strip highlights the
            // study stage.
            Planrecord.Allplannum++;
            set_planGound();
        });
        //_TheoreticalknowledgePanel 理论知识界面  _ToogleScrollView 翻页窗体  _testBtn 理论考核按钮
        _TheoreticalknowledgePanel = transform.Find("TheoreticalknowledgePanel").gameObject;
        _ToogleScrollView = _TheoreticalknowledgePanel.transform.Find("RawImage/oreticalkGroup/ToogleScrollView").GetComponent<SelmerioScrollRect>();
        //_TheoreticalktestPanel  考核界面  _QuestionScrollView 试题栏  _qualifiedPanel 合格界面  _disqualificationPanel 不合格界面
        _TheoreticalktestPanel = transform.Find("TheoreticalktestPanel").gameObject;
        //_testBtn
        _testBtn = _TheoreticalknowledgePanel.transform.Find("RawImage/TestBtn").GetComponent<Button>();
        _testBtn.onClick.AddListener(() =>
        {
            _TheoreticalknowledgePanel.SetActive(false);
            _TheoreticalktestPanel.SetActive(true);
            testPanel();
            // Moves the counter to the test stage. Schedule_set reopens the test directly when it
            // later finds the value 2.
            Planrecord.Allplannum++;
            set_planGound();
        });
        //_QuestionScrollView
        _QuestionScrollView = _TheoreticalktestPanel.transform.Find("RawImage/QuestionPanel/QuestionScrollView").GetComponent<SelmerioScrollRect>();
        //_qualifiedPanel
        _qualifiedPanel = _TheoreticalktestPanel.transform.Find("RawImage/qualifiedPanel").gameObject;
        //_disqualificationPanel
        _disqualificationPanel = _TheoreticalktestPanel.transform.Find("RawImage/disqualificationPanel").gameObject;
        //_questionprefab
        _questionprefab = _QuestionScrollView.content.GetChild(0).gameObject;
        //__questionsubmitbtn
        __questionsubmitbtn = _QuestionScrollView.content.Find("questionStart/Button").GetComponent<Button>();
        __questionsubmitbtn.onClick.AddListener(()=> { tosubmitOnclick();});
        //nextbtn
        nextbtn = _qualifiedPanel.transform.Find("nextbtn").GetComponent<Button>();
        nextbtn.onClick.AddListener(() => { nextbtn_Onclick(); });
        //againstudybtn
        againstudybtn = _disqualificationPanel.transform.Find("Panel/againstudybtn").GetComponent<Button>();
        againstudybtn.onClick.AddListener(() => { againstudy_Onclick(); });
        //againtestbtn
        againtestbtn = _disqualificationPanel.transform.Find("Panel/againtestbtn").GetComponent<Button>();
        againtestbtn.onClick.AddListener(() => { againtest_Onclick(); });
        //specialistBtn
        specialistBtn = _disqualificationPanel.transform.Find("specialistbtn").GetComponent<Button>();
        specialistBtn.onClick.AddListener(() => { nextbtn_Onclick(); });
        //_questiontoogleprefab
        _questiontoggleprefab = _questionprefab.transform.Find("questionToggleGroup/Toggleprefab").gameObject;
        //_experiencescenePanel 体验场景
        _experiencescenePanel = transform.Find("ExperiencescenePanel").gameObject;
        _beginsimulateBtn = _experiencescenePanel.transform.Find("RawImage/BeginsimulateBtn").GetComponent<Button>();
        _beginsimulateBtn.onClick.AddListener(()=> { beginsimulate_Onclick(); });

        leftbtn = _TheoreticalknowledgePanel.transform.Find("RawImage/oreticalkGroup/leftBtn").GetComponent<Button>();
        // Together with the right arrow, this keeps the page number within 1 to 39. Decrement
        // needs a value above 1, and increment needs a value below 39.
        leftbtn.onClick.AddListener(() => { if (thistooglenum > 1&&thistooglenum <= 40) { thistooglenum--; tooglecontrol(); } });
        rightbtn = _TheoreticalknowledgePanel.transform.Find("RawImage/oreticalkGroup/rightBtn").GetComponent<Button>();
        rightbtn.onClick.AddListener(() => { if (thistooglenum >= 1 && thistooglenum < 39) { thistooglenum++; tooglecontrol(); } });
        // The count is read once, so toggles added later are not searched by tooglecontrol.
        tooglenum = _ToogleScrollView.content.childCount;
        
        // instancedefult shrinks the start button to zero scale. The else branch of Schedule_set
        // then grows it back after a one-second delay.
        instancedefult();
        Schedule_set();
    }
    /// <summary>
    /// 日程初始化
    /// </summary>
    public void  Schedule_set()
    {
        // Value 2 resumes at the test and value 1 at the study screen. Any other value shows the
        // navigation screen with its animated start button.
        if (Planrecord.Allplannum == 2)
        {
            _overallnavigationPanel.SetActive(false);
            _TheoreticalknowledgePanel.SetActive(false);
            _TheoreticalktestPanel.SetActive(true);
            planPanel.gameObject.SetActive(true);
            testPanel();
            set_planGound();
        }
        else if (Planrecord.Allplannum == 1)
        {
            _overallnavigationPanel.SetActive(false);
            _TheoreticalknowledgePanel.SetActive(true);
            planPanel.gameObject.SetActive(true);
            // Activates the same nested child as the start button's handler does, so resuming at
            // the study stage looks like entering it.
            _TheoreticalknowledgePanel.transform.GetChild(0).GetChild(2).GetChild(0).gameObject.SetActive(true);
            set_planGound();
        }
        else
        {
            StartCoroutine(SetUIanimator());
        }
    }
    /// <summary>
    /// 界面初始化
    /// </summary>
    private void instancedefult()
    {
        // The scale starts at zero so SetUIanimator can animate it back to one.
        _FristBtn.transform.DOScale(Vector3.zero, 0.2f);
        _TheoreticalknowledgePanel.SetActive(false);
        _TheoreticalktestPanel.SetActive(false);
        _questionprefab.SetActive(false);
        _questiontoggleprefab.SetActive(false);
        _qualifiedPanel.SetActive(false);
        // The specialist exit on the failure panel is shown only when specialistChoose is nonzero.
        if (Planrecord.specialistChoose == 0)
        {
            specialistBtn.gameObject.SetActive(false);

        }
        else
        {
            specialistBtn.gameObject.SetActive(true);
        }
        _disqualificationPanel.SetActive(false);
        _experiencescenePanel.SetActive(false);
        planPanel.SetActive(false);
    }

    IEnumerator SetUIanimator()
    {
        yield return new WaitForSeconds(1f);
        _FristBtn.transform.DOScale(Vector3.one, 0.2f);
    }

    public void set_planGound()
    {
        // First pass: every marker (child 1 of each step) is reset to white and hidden.
        for (int i =0; i <planGroundscrollview.content.transform.childCount; i++)
        {
             Image image = planGroundscrollview.content.transform.GetChild(i).GetChild(1).GetComponent<Image>();
            image.color = Color.white;
            planGroundscrollview.content.transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
        }


        // Second pass: markers are shown for the first Allplannum steps, skipping inactive steps.
        // The counter must not exceed the step count, or GetChild throws.
        for (int i = 0; i < Planrecord.Allplannum;i++)
        {
            if (planGroundscrollview.content.transform.GetChild(i).gameObject.activeSelf)
            {
                planGroundscrollview.content.transform.GetChild(i).GetChild(1).gameObject.SetActive(true);
                // The last reached step is tinted with RGB (146, 158, 255)/255 and scrolled to the
                // centre.
                if(i== Planrecord.Allplannum-1)
                {
                    Image image = planGroundscrollview.content.transform.GetChild(i).GetChild(1).GetComponent<Image>();
                    image.color = new Color(146f / 255f, 158f / 255f, 1f);
                    CenterOnItem(planGroundscrollview.content.transform.GetChild(i).GetComponent<RectTransform>(), planGroundscrollview);
                }
            }
        }
        // Progress is posted through the manager's coroutine only when specialistChoose is 0.
        if (Planrecord.specialistChoose == 0)
        {
            StartCoroutine(jinRongServiceManager.Gamespeed_Post());
        }
    }

    public void toogleset(string str)
    {
        // int.Parse throws on text that is not a whole number, so the caller must pass the page
        // number as digits.
        int num = int.Parse(str);
        thistooglenum = num;
    }
    private void tooglecontrol()
    {
        for(int i =0; i < tooglenum;i++)
        {
            // A toggle named "Toogle12" gives "12", which is compared with the page number as a
            // string.
            string togglenums = _ToogleScrollView.content.GetChild(i).name.Replace("Toogle", "");
            if (togglenums == thistooglenum.ToString())
            {
                // Turning one toggle on lets its ToggleGroup (if any) switch the others off. The
                // view then scrolls to centre it.
                _ToogleScrollView.content.GetChild(i).GetComponent<Toggle>().isOn = true;
                CenterOnItem(_ToogleScrollView.content.GetChild(i).GetComponent<RectTransform>(), _ToogleScrollView);
            }
        }
    }
    //试题设置
    private void testPanel()
    {
        rangeNumber();
        for (int i =0; i < jinRongServiceManager._questions.mNumberList.Count; i++)
        {
            // Builds one cloned panel per drawn index. The label uses a 1-based display number, so
            // drawn question 37 shown first reads "1.<description>".
            GameObject instancequestionpanel=  Instantiate(_questionprefab, _QuestionScrollView.content.transform);
            instancequestionpanel.transform.parent = _QuestionScrollView.content.transform;
            Text questionText = instancequestionpanel.transform.GetChild(0).GetComponent<Text>();
            int questionnumber = jinRongServiceManager._questions.mNumberList[i];
            questionText.text = (i + 1) + "." + jinRongServiceManager._questions.QuestionInfoList[questionnumber].questionDescription;
            instancequestionpanel.SetActive(true);
            for (int j =0; j < jinRongServiceManager._questions.QuestionInfoList[questionnumber].questionchooses.Count; j++)
            {
                // One toggle is cloned per option into the panel's second child. The toggles share
                // that child's ToggleGroup, so only one option per question stays on.
                GameObject instance_togglePanel= Instantiate(_questiontoggleprefab, instancequestionpanel.transform.GetChild(1).transform);
                instance_togglePanel.transform.parent = instancequestionpanel.transform.GetChild(1).transform;
                Text toggletext = instance_togglePanel.transform.GetChild(1).GetComponent<Text>();
                toggletext.text = jinRongServiceManager._questions.QuestionInfoList[questionnumber].questionchooses[j].ToString();
                Toggle _toggleobj = instance_togglePanel.GetComponent<Toggle>();
                _toggleobj.group = _toggleobj.transform.parent.GetComponent<ToggleGroup>();
                // questionnumber is declared inside the loop body, so each listener captures its
                // own question index.
                _toggleobj.onValueChanged.AddListener((bool value) => { questionchooseSet(questionnumber, _toggleobj, value); });
                instance_togglePanel.SetActive(true);
            }
        }
        int count = _QuestionScrollView.content.childCount;
        // New clones are appended after the submit row. Moving its parent to the last sibling
        // index keeps the submit button at the bottom.
        __questionsubmitbtn.transform.parent.SetSiblingIndex(count - 1);
        // Resets the content rect to a top offset of 0 and a bottom offset of -1920 on every
        // rebuild. testDestory applies the same values.
        _QuestionScrollView.content.GetComponent<RectTransform>().offsetMax = new Vector2(this.GetComponent<RectTransform>().offsetMax.x, 0);
        _QuestionScrollView.content.GetComponent<RectTransform>().offsetMin = new Vector2(this.GetComponent<RectTransform>().offsetMin.x, -1920);
    }
    /// <summary>
    /// 随机数产生试题
    /// </summary>
    private void rangeNumber()
    {
        // A list with more than one entry is replaced by a new one. A list holding zero or one
        // entry is kept and topped up.
        if(jinRongServiceManager._questions.mNumberList.Count > 1)
        {
            jinRongServiceManager._questions.mNumberList = new List<int>();
        }
        // Loops until ten distinct indices are held. QuestionInfoList needs at least ten entries,
        // or no new index can be added.
        while (jinRongServiceManager._questions.mNumberList.Count <= 9)
        {
            rangeNumbers = Random.Range(0, jinRongServiceManager._questions.QuestionInfoList.Count);
            if (!jinRongServiceManager._questions.mNumberList.Contains(rangeNumbers))
            {
                jinRongServiceManager._questions.mNumberList.Add(rangeNumbers);
                // Each drawn question's score is reset so that a correct answer from an earlier
                // attempt is not counted again.
                jinRongServiceManager._questions.QuestionInfoList[rangeNumbers].questionscores = 0;
            }
            else
            {
                continue;
            }
        }
    }
    /// <summary>
    /// 试题选项设置
    /// </summary>
    /// <param name="thisquestionnum"></param>
    /// <param name="toggle"></param>
    /// <param name="isSwitch"></param>
    public void questionchooseSet(int thisquestionnum, Toggle toggle, bool isSwitch)
    {
        jinRongServiceManager._questions.witchQuestion = thisquestionnum;
        string toggletext = toggle.transform.Find("Label").GetComponent<Text>().text;
        // The answer key is the label text before the first period. For example, "B.some option"
        // gives "B", which is compared with questionAnswer.
        string[] choosearray = toggletext.Split('.');

        // Only the toggle being switched on is scored. The off event of the previously chosen
        // toggle in the group is ignored.
        if (isSwitch)
        {
            jinRongServiceManager._questions.chooseAnswer = choosearray[0];

            if (jinRongServiceManager._questions.chooseAnswer == jinRongServiceManager._questions.QuestionInfoList[thisquestionnum].questionAnswer)
            {

                // A per-question score of 10 marks the question as already counted, so picking the
                // correct option again does not add 10 twice.
                if (jinRongServiceManager._questions.QuestionInfoList[thisquestionnum].questionscores == 0)
                {
                    jinRongServiceManager._questions.QuestionInfoList[thisquestionnum].questionscores = 10f;
                    jinRongServiceManager._questions.scores += 10;
                    Planrecord.truetopicnum += 1;
                }
                else
                {
                    jinRongServiceManager._questions.scores = jinRongServiceManager._questions.scores;
                }
            }
            else if (jinRongServiceManager._questions.chooseAnswer != jinRongServiceManager._questions.QuestionInfoList[thisquestionnum].questionAnswer)
            {
                // Switching from the correct option to a wrong one takes back the 10 points and
                // the correct-count entry. Ten questions at 10 points give a maximum of 100.
                if (jinRongServiceManager._questions.QuestionInfoList[thisquestionnum].questionscores == 10)
                {
                    jinRongServiceManager._questions.QuestionInfoList[thisquestionnum].questionscores = 0;
                    jinRongServiceManager._questions.scores += -10;
                    Planrecord.truetopicnum -= 1;
                }
                else
                {
                    jinRongServiceManager._questions.scores = jinRongServiceManager._questions.scores;
                }
            }
        }

    }
    /// <summary>
    /// 试题确认按钮
    /// </summary>
    public void tosubmitOnclick()
    {
        // The attempt counter is raised before grading, so the first submission counts as 1.
        jinRongServiceManager._questions.testtime++;
        // A pass needs 80 or more, meaning at least eight of the ten questions correct. The score
        // is stored in Planrecord only on a pass.
        if (jinRongServiceManager._questions.scores >= 80)
        {
            _qualifiedPanel.SetActive(true);
            _qualifiedPanel.transform.Find("scoresText").GetComponent<Text>().text = jinRongServiceManager._questions.scores.ToString();
            Planrecord.topicscroce = (int)jinRongServiceManager._questions.scores;
        }
        else
        {
            // On the third failed attempt the retest button is hidden, leaving only the study
            // option (and the specialist option when it is shown).
            if (jinRongServiceManager._questions.testtime == 3)
            {
                _disqualificationPanel.SetActive(true);
                againtestbtn.gameObject.SetActive(false);
            }
            else if (jinRongServiceManager._questions.testtime <3)
            {
                _disqualificationPanel.SetActive(true);
            }
            
            _disqualificationPanel.transform.Find("scoresText").GetComponent<Text>().text = jinRongServiceManager._questions.scores.ToString();
        }
    }
    /// <summary>
    /// 进入体验界面
    /// </summary>
    public void nextbtn_Onclick()
    {
        // Zeroing the attempt counter gives the next test session a fresh count of three tries.
        jinRongServiceManager._questions.testtime = 0;
        // 通过时的答对题数留给总结页，如同得分
        int passedtruetopicnum = Planrecord.truetopicnum;
        // testDestory zeroes truetopicnum, so the value is saved before the call and restored
        // after it.
        testDestory();
        Planrecord.truetopicnum = passedtruetopicnum;
        _qualifiedPanel.SetActive(false);
        _TheoreticalktestPanel.SetActive(false);
        _experiencescenePanel.SetActive(true);
        // Moves the counter to the experience stage. The specialist button on the failure panel
        // also reaches this path.
        Planrecord.Allplannum++;
        set_planGound();
    }
    /// <summary>
    /// 重新考核按钮
    /// </summary>
    public void againtest_Onclick()
    {
        // The attempt counter is kept, so repeated retests still reach the three-attempt limit in
        // tosubmitOnclick.
        testDestory();
        _disqualificationPanel.SetActive(false);
        testPanel();
    }
    /// <summary>
    /// 考核界面重新学习按钮
    /// </summary>
    public void againstudy_Onclick()
    {
        // Going back to study clears the attempt count and restores the retest button that the
        // third failure hid.
        jinRongServiceManager._questions.testtime = 0;
        _TheoreticalknowledgePanel.SetActive(true);
        testDestory();
        if(!againtestbtn.gameObject.activeSelf)
        {
            againtestbtn.gameObject.SetActive(true);
        }
        _disqualificationPanel.SetActive(false);       
        _TheoreticalktestPanel.SetActive(false);
        // Returns the study view to page 1 and moves the stage counter back one step, from test to
        // study.
        thistooglenum = 1;
        tooglecontrol();
        Planrecord.Allplannum--;
        set_planGound();
    }
    /// <summary>
    /// 销毁多余的对象
    /// </summary>
    public void testDestory()
    {
       jinRongServiceManager._questions.scores = 0.0f;
       Planrecord.truetopicnum = 0;
        _QuestionScrollView.content.GetComponent<RectTransform>().offsetMax = new Vector2(this.GetComponent<RectTransform>().offsetMax.x, 0);
        _QuestionScrollView.content.GetComponent<RectTransform>().offsetMin = new Vector2(this.GetComponent<RectTransform>().offsetMin.x, -1920);
        // Instantiate names copies with a "(Clone)" suffix, so only generated questions are
        // removed and the templates and submit row stay. Destroy is deferred until the end of the
        // frame, so childCount stays stable during the loop.
        for (int i  =0;i< _QuestionScrollView.content.transform.childCount; i++)
        {
            if (_QuestionScrollView.content.transform.GetChild(i).name.ToString().Contains("(Clone)"))
            {
                Destroy(_QuestionScrollView.content.transform.GetChild(i).gameObject);
            }
        }
    }
    /// <summary>
    /// 进入体验界面
    /// </summary>
    public void beginsimulate_Onclick()
    {
        // The static field outlives the scene change. The scene at build index 1 is then loaded
        // asynchronously.
        Globe.nextSceneName = "JinRongExperience";
        SceneManager.LoadSceneAsync(1);
    }

    public void CenterOnItem(RectTransform target, SelmerioScrollRect selmerioScrollRect)
    {
        // The item centre and the viewport centre are both expressed in the scroll rect's local
        // space.
        var itemCenterPos = GetWorldPointInWidget(selmerioScrollRect.GetComponent< RectTransform>(), GetWidgetWorldPoint(target));//获取子节点的
        var targetCenterPos = GetWorldPointInWidget(selmerioScrollRect.GetComponent < RectTransform>(), GetWidgetWorldPoint(selmerioScrollRect.viewport));
     
        var localOffset = targetCenterPos - itemCenterPos;
        localOffset.z = 0f;

        // The local offset is divided by the scrollable range (content size minus viewport size)
        // and then subtracted from the current position. For example, with content height 2000 and
        // viewport height 1000, an item 250 below centre gives an offset of 250/1000 = 0.25, so a
        // y position of 0.6 becomes 0.35.
        var normalizedV = new Vector2(                                                                          //必须的
                     localOffset.x / (selmerioScrollRect.content.rect.width - selmerioScrollRect.viewport.rect.width),
                  localOffset.y / (selmerioScrollRect.content.rect.height - selmerioScrollRect.viewport.rect.height)
                  );
       normalizedV = selmerioScrollRect.normalizedPosition - normalizedV;
        // Clamping keeps items near either end from scrolling the content past its limits.
        normalizedV = new Vector2(
            Mathf.Clamp01(normalizedV.x),
            Mathf.Clamp01(normalizedV.y)
            );
        // Animates the scroll position to the target over one second.
        DOTween.To(() => selmerioScrollRect.normalizedPosition, x => selmerioScrollRect.normalizedPosition = x, normalizedV, 1f);
    }
    private Vector3 GetWidgetWorldPoint(RectTransform target)
    {
        // localPosition marks the pivot. Adding (0.5 - pivot) × size moves it to the rect centre;
        // for example, pivot (0, 1) on a 200×100 rect adds (100, -50).
        var pivotOffset = new Vector3((0.5f - target.pivot.x) * target.rect.size.x,
         (0.5f - target.pivot.y) * target.rect.size.y, 0f);
        var localPosition = target.localPosition + pivotOffset;
        // localPosition is in the parent's space, so the parent converts the centre to world
        // space.
        return target.parent.TransformPoint(localPosition);
    }

    private Vector3 GetWorldPointInWidget(RectTransform target, Vector3 worldPint)
    {
        return target.InverseTransformPoint(worldPint);
    }
}
