/*
 * Drives a multi-scene experience UI. Start finds its child objects by fixed paths, wires the
 * description-panel buttons, hides every scene button group and hooks one scenario-two button. The
 * description panel is filled from the manager singleton's description list, indexed by the
 * current ExperienceScenecode scene, and opened or closed by scaling. Closing it starts the
 * current scenario's opening animation once, guarded by the shared _IsfirstTime flag. Plan
 * highlighting lights the recorded plan entries and scroll-centers the newest one, and Screenshot
 * renders cameras to PNG bytes that Screenshot_towrite can save to disk.
 */
using System;
using System.Collections;
using DG.Tweening;
using Selmerio.ui;
using UnityEngine;
using UnityEngine.UI;

public class JinRongExperienceUIManager : MonoBehaviour
{
    public Camera UICamera;


    public GameObject Topmenu;

    public GameObject plotdescriptionPanel;
    public Button _descriptionbtn;
    public Text SceneTitle;
    public Button _descriptionPanelClosebtn;
    public Text incidentText;
    public Text incidentdate;
    public Text incidentpeople;
    public Text flowText;

    //计划板滚动器
    public SelmerioScrollRect PlangoundscrollRect;


    /// <summary>
    /// Set to true by the first close of the description panel that matches a scene, and nothing in
    /// this file resets it, so later closes start no animation.
    /// </summary>
    public bool _IsfirstTime = false;

    //菜单中心按钮设置
    public Transform AllSceneBtnmenuPanel;
    public Transform Scene1BtnGroup;
    public Button Scene1or5_btn1;
    public Button Scene1or5_btn2;
    public Button Scene1or5_btn3;
    public Transform Scene2BtnGroup;
    public Button Scene2or6_btn1;
    public Button Scene2or6_btn2;
    public Transform Scene3BtnGroup;
    public Button Scene3or7_btn1;
    public Transform Scene4BtnGroup;
    public Button Scene8_btn1;


    //场景管理脚本
    public JinRongScenarioOneUI _jinRongScenarioOneUI;
    public JinRongScenarioTwoUI _jinRongScenarioTwoUI;
    public JInRongScenarioThirdUI _jInRongScenarioThirdUI;
    public JinRongScenarioFourUI _jinRongScenarioFourUI;
    public JinRongScenarioFiveUI _jinRongScenarioFiveUI;

    /// <summary>
    /// Every lookup uses a fixed child path, so a renamed child makes Find return null and the next
    /// Find or GetComponent call throws. The groups and buttons must be found before instancedefult
    /// and btn_onclick run, because both use them.
    /// </summary>
    private void Start()
    {
        Topmenu = transform.Find("Topmenu").gameObject;
        PlangoundscrollRect = Topmenu.transform.Find("planPanel/ScrollView").GetComponent<SelmerioScrollRect>();
        plotdescriptionPanel = transform.Find("plotdescriptionPanel").gameObject;
        _descriptionbtn = Topmenu.transform.Find("descriptionBtn").GetComponent<Button>();
        // The text is filled before the panel scales open, so it shows the scene that is current
        // at the moment of the click.
        _descriptionbtn.onClick.AddListener(
            () =>
            {
                SetPloDescription();
                SetActivetoTween(plotdescriptionPanel, true);
            }
        );
        SceneTitle = Topmenu.transform.Find("SceneTitleImage/SceneTitle").GetComponent<Text>();
        _descriptionPanelClosebtn = plotdescriptionPanel.transform.Find("RawImage/Closebtn").GetComponent<Button>();
        // The panel starts shrinking first, and the scenario animation then starts in the same
        // frame.
        _descriptionPanelClosebtn.onClick.AddListener(
            () =>
            {
                SetActivetoTween(plotdescriptionPanel, false);
                _descriptionPanelClosebtn_Onclick();
            }
        );
        incidentText = plotdescriptionPanel.transform.Find("RawImage/incidentText").GetComponent<Text>();
        incidentdate = plotdescriptionPanel.transform.Find("RawImage/incidentdate").GetComponent<Text>();
        incidentpeople = plotdescriptionPanel.transform.Find("RawImage/incidentpeople").GetComponent<Text>();
        flowText = plotdescriptionPanel.transform.Find("RawImage/flowText").GetComponent<Text>();
        AllSceneBtnmenuPanel = transform.Find("AllSceneBtnmenuPanel");
        Scene1BtnGroup = AllSceneBtnmenuPanel.Find("Scene1BtnGroup");
        Scene2BtnGroup = AllSceneBtnmenuPanel.Find("Scene2BtnGroup");
        Scene3BtnGroup = AllSceneBtnmenuPanel.Find("Scene3BtnGroup");
        Scene4BtnGroup = AllSceneBtnmenuPanel.Find("Scene4BtnGroup");
        Scene1or5_btn1 = Scene1BtnGroup.Find("Button1").GetComponent<Button>();
        Scene1or5_btn2 = Scene1BtnGroup.Find("Button2").GetComponent<Button>();
        Scene1or5_btn3 = Scene1BtnGroup.Find("Button3").GetComponent<Button>();
        Scene2or6_btn1 = Scene2BtnGroup.Find("Button1").GetComponent<Button>();
        Scene2or6_btn2 = Scene2BtnGroup.Find("Button2").GetComponent<Button>();
        instancedefult();
        btn_onclick();
    }

    /// <summary>
    /// Maps the current scene to a description index from 0 to 5, so Scene4to1 reads entry 4. Any
    /// other scene value leaves the panel text as it was.
    /// </summary>
    public void SetPloDescription()
    {
        switch (ExperienceScenecode._experienceScene)
        {
            case ExperienceScene.Scene1:
                SetPloDescriptiontext(0);
                break;
            case ExperienceScene.Scene2:
                SetPloDescriptiontext(1);
                break;
            case ExperienceScene.Scene3:
                SetPloDescriptiontext(2);
                break;
            case ExperienceScene.Scene4to0:
                SetPloDescriptiontext(3);
                break;
            case ExperienceScene.Scene4to1:
                SetPloDescriptiontext(4);
                break;
            case ExperienceScene.Scene4to2:
                SetPloDescriptiontext(5);
                break;
        }
    }

    /// <summary>
    /// DescriptionList must hold at least num + 1 entries, or the indexing throws. The first three
    /// fields get a label prefix and flowText is shown as it is.
    /// </summary>
    public void SetPloDescriptiontext(int num)
    {
        incidentText.text = "工作机构：" + SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongServiceManager._plodescription.DescriptionList[num].IncidentText;
        incidentdate.text = "工作地点：" + SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongServiceManager._plodescription.DescriptionList[num].Incidentdate;
        incidentpeople.text = "主要人物：" + SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongServiceManager._plodescription.DescriptionList[num].Incidentpeople;
        flowText.text = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongServiceManager._plodescription.DescriptionList[num].flowText;
    }


    /// <summary>
    /// Visibility is done only by scale, so the object stays active at scale zero when closed.
    /// Opening takes 0.5 seconds and closing takes 0.2 seconds.
    /// </summary>
    public void SetActivetoTween(GameObject _obj, bool _isActive)
    {
        if (_isActive)
        {
            _obj.transform.DOScale(Vector3.one, 0.5f);
        }
        else
        {
            _obj.transform.DOScale(Vector3.zero, 0.2f);
        }
    }

    /// <summary>
    /// Besides the button groups, this also hides the parent of SceneTitle, the title image, so the
    /// title stays hidden until other code shows it.
    /// </summary>
    public void instancedefult()
    {
        Scene1BtnGroup.gameObject.SetActive(false);
        Scene2BtnGroup.gameObject.SetActive(false);
        Scene3BtnGroup.gameObject.SetActive(false);
        Scene4BtnGroup.gameObject.SetActive(false);
        if (AllSceneBtnmenuPanel.gameObject.activeSelf)
            AllSceneBtnmenuPanel.gameObject.SetActive(false);
        SceneTitle.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// This is the only scene button given a listener in this file. Set_Panelfalse runs before
    /// Panel1 is activated, so Panel1 ends up active whatever that call does to it.
    /// </summary>
    void btn_onclick()
    {
        Scene2or6_btn1.onClick.AddListener(() =>
        {
            _jinRongScenarioTwoUI.Set_Panelfalse();
            _jinRongScenarioTwoUI.Panel1.gameObject.SetActive(true);
        });
    }

    /// <summary>
    /// The flag is shared by every case, so once any scene's animation has started here, no other
    /// scene's animation starts from this handler. The three Scene4 variants call different
    /// animators on the same scenario-four script.
    /// </summary>
    public void _descriptionPanelClosebtn_Onclick()
    {
        SceneTitle.transform.parent.gameObject.SetActive(false);
        switch (ExperienceScenecode._experienceScene)
        {
            case ExperienceScene.Scene1:
                if (!_IsfirstTime)
                {
                    _jinRongScenarioOneUI.Start_Animator();
                    _IsfirstTime = true;
                }
                break;
            case ExperienceScene.Scene2:
                if (!_IsfirstTime)
                {
                    _jinRongScenarioTwoUI.Start_Animator();
                    _IsfirstTime = true;
                }
                break;
            case ExperienceScene.Scene3:
                if (!_IsfirstTime)
                {
                    _jInRongScenarioThirdUI.Start_Animator();
                    _IsfirstTime = true;
                }
                break;
            case ExperienceScene.Scene4to0:
                if (!_IsfirstTime)
                {
                    _jinRongScenarioFourUI.Start_HangzhangxiafaAnimator();
                    _IsfirstTime = true;
                }
                break;
            case ExperienceScene.Scene4to1:
                if (!_IsfirstTime)
                {
                    _jinRongScenarioFourUI.Start_depositAnimator();
                    _IsfirstTime = true;
                }
                break;
            case ExperienceScene.Scene4to2:
                if (!_IsfirstTime)
                {
                    _jinRongScenarioFourUI.Start_loanAnimator();
                    _IsfirstTime = true;
                }
                break;
        }
    }

    //计划板 被选中 变色

    public void set_planGound()
    {
        // Each content entry must have at least two children. The second child is the highlight,
        // and this loop resets every highlight to white and hides it.
        for (int i = 0; i < PlangoundscrollRect.content.transform.childCount; i++)
        {
            var Image = PlangoundscrollRect.content.transform.GetChild(i).GetChild(1).GetComponent<RawImage>();
            Image.color = Color.white;
            PlangoundscrollRect.content.transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
        }


        // Walks the first Allplannum entries, which assumes Allplannum is no larger than
        // childCount. Inactive entries are skipped. Only index Allplannum - 1 gets the (146, 158,
        // 255) tint and is centered, so if that entry is inactive, nothing is centered.
        for (int i = 0; i < Planrecord.Allplannum; i++)
        {
            if (PlangoundscrollRect.content.transform.GetChild(i).gameObject.activeSelf)
            {
                PlangoundscrollRect.content.transform.GetChild(i).GetChild(1).gameObject.SetActive(true);
                PlangoundscrollRect.content.transform.GetChild(i).GetChild(1).gameObject.transform.DOScale(Vector3.one, 0.1f);

                if (i == Planrecord.Allplannum - 1)
                {
                    var Image = PlangoundscrollRect.content.transform.GetChild(i).GetChild(1).GetComponent<RawImage>();
                    Image.color = new Color(146f / 255, 158f / 255, 1f, 1f);
                    CenterOnItem(PlangoundscrollRect.content.transform.GetChild(i).GetComponent<RectTransform>(), PlangoundscrollRect);
                }
            }
        }

        // The coroutine runs on this MonoBehaviour, so it stops if this object is disabled or
        // destroyed.
        if (Planrecord.specialistChoose == 0)
            StartCoroutine(SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongServiceManager.Gamespeed_Post());
    }

    /// <summary>
    /// A time accumulator shared by every image passed to UIShare.
    /// </summary>
    public float Pingshake;

    /// <summary>
    /// Meant to be called every frame, it blinks the image on a one-second cycle of accumulated
    /// time. At Pingshake 1.7 the fraction 0.7 is over 0.5, so the image is hidden, and at 2.3 it
    /// is shown. Each call adds deltaTime, so calling it for several images in one frame speeds up
    /// the blink.
    /// </summary>
    public void UIShare(RawImage _thisimage, bool _isshare)
    {
        if (_isshare)
        {
            Pingshake += Time.deltaTime;
            if (Pingshake % 1 > 0.5f)
            {
                _thisimage.enabled = false;
            }
            else
            {
                _thisimage.enabled = true;
            }
        }
        else
        {
            _thisimage.enabled = false;
        }
    }

    /// <summary>
    /// Both the item centre and the viewport centre are expressed in the scroll rect's local space.
    /// Their gap is divided by the scrollable extent to give a normalized offset. With content
    /// width 1000, viewport 400 and dis.x 120, move.x is 0.2, so a normalized x of 0.5 becomes 0.3.
    /// The result is clamped to 0–1 and tweened over one second.
    /// </summary>
    public void CenterOnItem(RectTransform target, SelmerioScrollRect selmerioScrollRect)
    {
        Vector3 curWPos = GetWorldPointInWidget(selmerioScrollRect.GetComponent<RectTransform>(), GetWidgetWorldPoint(target));
        Vector3 viewWPos = GetWorldPointInWidget(selmerioScrollRect.GetComponent<RectTransform>(), GetWidgetWorldPoint(selmerioScrollRect.viewport));

        Vector3 dis = viewWPos - curWPos;
        dis.z = 0;
        Vector2 move = new Vector2(dis.x / (selmerioScrollRect.content.rect.width - selmerioScrollRect.viewport.rect.width),
            dis.y / (selmerioScrollRect.content.rect.height - selmerioScrollRect.viewport.rect.height));
        var finalDis = selmerioScrollRect.normalizedPosition - move;
        finalDis.x = Mathf.Clamp01(finalDis.x);
        finalDis.y = Mathf.Clamp01(finalDis.y);
        DOTween
            .To(() => selmerioScrollRect.normalizedPosition, x => selmerioScrollRect.normalizedPosition = x, finalDis, 1);
    }

    /// <summary>
    /// Returns the world position of the rect's centre whatever its pivot is. With pivot x 0 and
    /// width 200 the offset is +100. The target must have a parent, because localPosition is in the
    /// parent's space.
    /// </summary>
    private Vector3 GetWidgetWorldPoint(RectTransform target)
    {
        //pivot position + item size has to be included
        var pivotOffset = new Vector3(
            (0.5f - target.pivot.x) * target.rect.size.x,
            (0.5f - target.pivot.y) * target.rect.size.y,
            0f);
        var localPosition = target.localPosition + pivotOffset;
        return target.parent.TransformPoint(localPosition);
    }

    private Vector3 GetWorldPointInWidget(RectTransform target, Vector3 worldPint)
    {
        return target.InverseTransformPoint(worldPint);
    }


    /// <summary>
    /// The folder sits under the process working directory and is named either with the specialist
    /// label or with the PlayerPrefs "full_name" value. WriteAllBytes runs synchronously before the
    /// yield and replaces any file of the same name.
    /// </summary>
    public IEnumerator Screenshot_towrite(string name, byte[] bytes)
    {
        string path = System.Environment.CurrentDirectory;
        string ConutName = "";
        if (Planrecord.specialistChoose == 1)
        {
            ConutName = "专家";
        }
        else
        {
            ConutName = PlayerPrefs.GetString("full_name");
        }

        var direct = path + "/" + ConutName;

        if (!System.IO.Directory.Exists(direct))
        {
            System.IO.Directory.CreateDirectory(direct);
            Debug.Log(direct + "创建文件夹");
        }

        System.IO.File.WriteAllBytes(direct + "/" + name + ".png", bytes);
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// A null or empty camera array reports null to the callback. Otherwise every camera renders
    /// into one shared texture in array order, so later cameras draw over earlier ones according to
    /// their clear settings.
    /// </summary>
    public void Screenshot(Camera[] camArr, Rect rectValue, System.Action<byte[]> callbackTexture2D, int depth = 24)
    {
        if (camArr == null || camArr.Length == 0)
        {
            callbackTexture2D?.Invoke(null);
            return;
        }

        // The rect size is truncated to whole pixels.
        RenderTexture renderTexture = new RenderTexture((int)rectValue.width, (int)rectValue.height, depth);
        for (int i = 0; i < camArr.Length; i++)
        {
            camArr[i].targetTexture = renderTexture;
            camArr[i].Render();
        }

        // ReadPixels copies from RenderTexture.active, so this has to be set before the read.
        RenderTexture.active = renderTexture;

        // RGB24 drops alpha, so the PNG has no transparency.
        Texture2D screenShot = new Texture2D((int)rectValue.width, (int)rectValue.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(rectValue, 0, 0);
        screenShot.Apply();

        // Every camera's target is set back to null, so afterwards they render to the screen, even
        // if a camera had another target before.
        for (int i = 0; i < camArr.Length; i++)
        {
            camArr[i].targetTexture = null;
        }

        RenderTexture.active = null;
        Destroy(renderTexture);

        // Both the render texture and the Texture2D are destroyed, so only the encoded bytes leave
        // this method.
        byte[] bytes = screenShot.EncodeToPNG();
        Destroy(screenShot);
        //生成图片成功之后的回调函数。
        callbackTexture2D?.Invoke(bytes);
    }
}
