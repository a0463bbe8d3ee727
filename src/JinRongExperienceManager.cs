/*
 * Loads the scene's models and drives a finance-training flow through chained steps. Start shows a
 * loading message and begins a texture bundle load from StreamingAssets; only after that succeeds
 * does it load the model bundle, instantiate each prefab and hide the message. Start also picks
 * the period's Indexdata: from the service manager in self-directed mode, then computed, or a
 * fresh instance otherwise. It then fills the liquidity gap table, and Schedule_set opens the
 * scenario UI that matches Planrecord.Allplannum. Helpers capture and rebuild lightmaps from
 * loaded textures by name, and Description and PloDescription split plot text into five-field
 * entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Selmerio.ui;
using DG.Tweening;
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Its Awake looks up scene objects by exact name, so those objects must exist and be active when
/// this component wakes.
/// </summary>
public class JinRongExperienceManager : SingletonByMonoBehaviour<JinRongExperienceManager>{
	#region 字段
	[HideInInspector]
	public int expectNum=0;//期数
	[HideInInspector]
	public JinRongServiceManager _jinRongServiceManager;
	[HideInInspector]
	public JinRongExperienceUIManager _jinRongExperienceUIManager;
	public Indexdata _indexdata;//某一期的数据
	/// <summary>
	/// Keyed by expectNum; Dictionary.Add throws on a key that already exists, so expectNum must
	/// keep growing between calls.
	/// </summary>
	public Dictionary<int, Indexdata> AllDataDictionary = new Dictionary<int, Indexdata>();//期数的数据字典索引
	/// <summary>
	/// computeAlldata stores this in _indexdata._defultallmouthliquiditygaplate, and
	/// _Indexdata_liquiditygap reads its thirteen values from there.
	/// </summary>
	public Defultallmouthliquiditygap _defultallmouthliquiditygap = new Defultallmouthliquiditygap();//初始值流动性缺口

	public Transform ScenarioOneAnimators;//情景一动画集合
	public Transform ScenarioTwoAnimators;//情景二动画集合
	public Transform ScenarioThirdAnimators;//情景三动画集合
	public Transform ScenarioFour1Animators;//情景四动画集合
	public Camera ScenarioOneDefultCamera;//情景一所有相机
	public Camera ScenarioTwoDefultCamera;//情景二所有相机
	public Camera ScenarioFour1DefultCamera;//情景四所有相机
	public Camera ScenarioFour2DefultCamera;//情景四2所有相机
	public AudioManager _audioManager;//声音管理
	#endregion
	
	#region Unity生命周期
	void Awake() {
		#region 赋值
		// GameObject.Find returns null for a missing or inactive object, and GetComponent on that
		// null throws here in Awake.
		_jinRongServiceManager= GameObject.Find("SeverManager").GetComponent<JinRongServiceManager>();
		_jinRongExperienceUIManager= GameObject.Find("UICanvas").GetComponent<JinRongExperienceUIManager>();
		ScenarioOneDefultCamera = GameObject.Find("ScenarioOneDefultCamera").GetComponent<Camera>();
		ScenarioTwoDefultCamera = GameObject.Find("ScenarioTwoDefultCamera").GetComponent<Camera>();
		ScenarioFour1DefultCamera = GameObject.Find("ScenarioFour1DefultCamera").GetComponent<Camera>();
		ScenarioFour2DefultCamera = GameObject.Find("ScenarioFour2DefultCamera").GetComponent<Camera>();
		//获取声音管理
		_audioManager = transform.GetComponent<AudioManager>();

		#endregion
	}

	#region 动态加载模型
	/// <summary>
	/// Shared by ss and LoadAssetBundleAssetPCss; LoadModel reads its assetBundle, so it must hold
	/// a finished request by then.
	/// </summary>
	private WWW downModel;
	private WWW requestLoadABs;
	/// <summary>
	/// Set by the ss coroutine and consumed by Update, which then calls LoadModel on the main loop.
	/// </summary>
	private bool isModels = false;
	private bool isLoadABs = false;
	/// <summary>
	/// LoadABss compares this to "sh.sh" to decide whether to rebuild lightmaps from the loaded
	/// textures.
	/// </summary>
	private string LoadABnames = "";
	public AssetBundle abmodel;
	public AssetBundle ABss;
	public Texture2D[] texture2D;
	/// <summary>
	/// Captured by LoadLightmaps and written back to LightmapSettings by Startlight.
	/// </summary>
	public LightmapsMode mode;
	private string timeURL = "http://cgi.im.qq.com/cgi-bin/cgi_svrtime";
	/// <summary>
	/// Uses the caching download with version 0, so a bundle already cached for this URL is reused.
	/// When the request yields back it only raises isModels, and Update does the instantiation.
	/// </summary>
	IEnumerator ss(string URL)
    {
        string url = URL;

        downModel = WWW.LoadFromCacheOrDownload(url, 0);

        yield return downModel;

        isModels = true;
    }

	/// <summary>
	/// The name argument is only stored; the path is fixed. On an error it logs and stops, so the
	/// model bundle is never requested and the loading message stays up until its 3-second timer
	/// from Start hides it.
	/// </summary>
	IEnumerator LoadAssetBundleAssetPC(string name)
    {
        LoadABnames = name;
        string assetBundleFilePath = "file://" + Application.streamingAssetsPath + "/AssetBundles/tex.tex";
        requestLoadABs = new WWW(assetBundleFilePath);
        yield return requestLoadABs;
        if (requestLoadABs.error != null)
        {
            Debug.Log(requestLoadABs.error);
        }
        else if (requestLoadABs.isDone)
        {
           ABss = requestLoadABs.assetBundle;
            ABss.LoadAllAssets();

            // The model bundle is started only after the texture bundle has loaded all its assets.
            StartCoroutine(LoadAssetBundleAssetPCss());
        }
    }
   
	IEnumerator LoadAssetBundleAssetPCss()
    {
        string assetBundleFilePath = "file://" + Application.streamingAssetsPath + "/AssetBundles/cj.ab";
        downModel = new WWW(assetBundleFilePath);
        yield return downModel;
        if (downModel.error != null)
        {
            Debug.Log(downModel.error);
        }
        else if (downModel.isDone)
        {
            abmodel = downModel.assetBundle;
            // Each GameObject asset is instantiated with no parent, at the position stored in the
            // prefab.
            UnityEngine.Object[] objects = abmodel.LoadAllAssets<GameObject>();
            foreach (UnityEngine.Object o in objects)
            {
                var go = Instantiate(o);
            }
            if (objects != null)
            {
                MessgeBox_hide();
            }
        }
    }
	/// <summary>
	/// Shows its own loading message with a 20-second hide timer, downloads the named bundle with
	/// caching, and only raises isLoadABs when done.
	/// </summary>
	IEnumerator LoadABs(string name)
	{

		Message_show("正在加载材质", SelmerioMessgeBoxMode.Background_LoadingIcon_Text, Vector3.one, 24, 20);
		LoadABnames = name;

		float startTime = Time.realtimeSinceStartup;
		string url = "https://assets.example/changjing/" + name;

		requestLoadABs = WWW.LoadFromCacheOrDownload(url, 0);
		yield return requestLoadABs;

		if (requestLoadABs.isDone)
		{
			isLoadABs = true;
		}
	}

	/// <summary>
	/// 加载
	/// </summary>
	public void LoadModel()
    {
        // Depends on downModel having finished; Update calls this only after ss has set isModels.
        abmodel = downModel.assetBundle;
        UnityEngine.Object[] objects = abmodel.LoadAllAssets<GameObject>();
        foreach (UnityEngine.Object o in objects)
        {
            var go = Instantiate(o);
        }
        if (objects!=null)
        {
            MessgeBox_hide();
        }
    }

	/// <summary>
	/// If requestLoadABs produced a bundle, it loads all its assets and starts ss for the model
	/// bundle, which reaches LoadModel through Update.
	/// </summary>
	public void LoadABss()
	{
		ABss = requestLoadABs.assetBundle;

		if (ABss != null)
		{
			ABss.LoadAllAssets();
			string url = "file://" + Application.streamingAssetsPath + "/AssetBundles/cj.ab";
			StartCoroutine(ss(url));
		}

		// Only the "sh.sh" name turns the bundle's textures into lightmaps; for any other name the
		// textures stay unused here.
		if (LoadABnames== "sh.sh" && ABss != null)
		{
			texture2D = ABss.LoadAllAssets<Texture2D> ();
			Startlight();
		}
	}

	#endregion
	#region 播放

	public void Update()
	{
		// The coroutines only raise flags, and the work runs here on the next frame. Each flag is
		// reset before use so the load runs once, even when it throws.
		if (isModels)
		{
			isModels = false;
			LoadModel();
		}

		if (isLoadABs)
		{
			isLoadABs = false;
		}
	}

	public void OnEnable()
	{
	}

	public void OnDisable()
	{
	}

	#region 烘培
	/// <summary>
	/// Takes a snapshot of the active lightmap mode and color maps, then has each
	/// PrefabLightmapData in the scene save its settings. texture2D is reset to null first, so with
	/// no baked lightmaps Startlight later changes nothing.
	/// </summary>
	public void LoadLightmaps()
	{
		// 获取所有烘焙过的数据(光照模式、光照贴图)
		mode = LightmapSettings.lightmapsMode;
		texture2D  = null;

		if (LightmapSettings.lightmaps != null && LightmapSettings.lightmaps.Length > 0)
		{
			int length = LightmapSettings.lightmaps.Length;
			texture2D = new Texture2D[length];

			for (int i = 0; i < length; i++)
			{
				//这是烘焙后的光照信息，用于分配给合适的Object
				texture2D[i] = LightmapSettings.lightmaps[i].lightmapColor;
			}
		}

		//备份Object身上的烘焙贴图索引
		PrefabLightmapData[] lightmapDatas = FindObjectsOfType<PrefabLightmapData>();
		foreach (var item in lightmapDatas)
			item.SaveSettings();
	}
	/// <summary>
	/// Runs only in play mode, and it reapplies the mode saved in the mode field.
	/// </summary>
	private void Startlight()
	{
		if (Application.isPlaying)
		{
            LightmapSettings.lightmapsMode = mode;

            // A null or empty texture list gives length 0, and LightmapSettings is then left
            // untouched.
            int length = texture2D == null ? 0 : texture2D.Length;
			LightmapData[] lightmapDatas = null;

			if (length > 0)
			{

                // Always builds 16 slots, whatever the number of textures. A texture goes into a
                // slot when its name contains the slot number as "-N_" (as in Lightmap-10_comp_light)
                // and one of "light", "dir" or "shadowmask"; when several match, the last one wins.
                lightmapDatas = new LightmapData[16];
				for (int j = 0; j < 16; j++)
                {
                    lightmapDatas[j] = new LightmapData();
                    for (int i = 0; i < length; i++)
					{
						//根据图片名字查找
						if (texture2D[i].name.Contains("-" + j + "_") && texture2D[i].name.Contains("light"))
							lightmapDatas[j].lightmapColor = texture2D[i];
						else if (texture2D[i].name.Contains("-" + j + "_") && texture2D[i].name.Contains("dir"))
							lightmapDatas[j].lightmapDir = texture2D[i];
						else if (texture2D[i].name.Contains("-" + j + "_") && texture2D[i].name.Contains("shadowmask"))
							lightmapDatas[j].shadowMask = texture2D[i];
					}
				}   

				// Replaces the whole lightmap array. Slots with no matching texture keep null
				// maps.
				LightmapSettings.lightmaps = lightmapDatas;
			}
		}
	}
	#endregion

	#endregion

	#endregion

	#region 公用方法
	/// <summary>
	/// Awake has already resolved the managers this uses. _indexdata must be set before
	/// _Indexdata_liquiditygap runs; computeAlldata also fills the gap table itself, and the repeat
	/// call is harmless because that method clears first.
	/// </summary>
	private void Start()
	{
		Message_show("正在加载模型", SelmerioMessgeBoxMode.Background_LoadingIcon_Text, Vector3.one, 24,3);
		StartCoroutine(LoadAssetBundleAssetPC("tex.tex"));
		if (Planrecord.specialistChoose == 0)//自主
		{
			//当前期的指标数据
			_indexdata = _jinRongServiceManager.loadindexdata;

			computeAlldata();//当前期的项目计算
		}
		else//引导
		{
			_indexdata = new Indexdata();
		}

		//初始化加载期指标数据
		_Indexdata_liquiditygap();
		Schedule_set();
	}

	/// <summary>
	/// 进度调整
	/// </summary>
	public void Schedule_set()
	{
		// Values 3–7 and 8–12 start scenarios one, two, three, four-1 and four-2 in the same
		// order. Value 13 closes the plot panel and starts scenario five, and 14 runs the summary.
		// Any other value starts scenario one without opening the plot panel.
		switch (Planrecord.Allplannum)
		{
			case 3://第一部分[分支]
				//开启剧本
				_jinRongExperienceUIManager.plotdescriptionPanel.gameObject.SetActive(true);
				if (_jinRongExperienceUIManager._IsfirstTime)
				{
					_jinRongExperienceUIManager._IsfirstTime = false;
				}
				_jinRongExperienceUIManager._jinRongScenarioOneUI.StarttoScenarioOne();
				break;
			case 4://第二部分[分支]
				//开启剧本
				_jinRongExperienceUIManager.plotdescriptionPanel.gameObject.SetActive(true);
				if (_jinRongExperienceUIManager._IsfirstTime)
				{
					_jinRongExperienceUIManager._IsfirstTime = false;
				}
				_jinRongExperienceUIManager._jinRongScenarioTwoUI.StarttoScenarioTwo();
				break;
			case 5://第三部分[分支]
				//开启剧本
				_jinRongExperienceUIManager.plotdescriptionPanel.gameObject.SetActive(true);
				if (_jinRongExperienceUIManager._IsfirstTime)
				{
					_jinRongExperienceUIManager._IsfirstTime = false;
				}
				_jinRongExperienceUIManager._jInRongScenarioThirdUI.StarttoScenarioThird();
				break;
			case 6://第四部分1[分支]:
				_jinRongExperienceUIManager.plotdescriptionPanel.gameObject.SetActive(true);
				if (_jinRongExperienceUIManager._IsfirstTime)
				{
					_jinRongExperienceUIManager._IsfirstTime = false;
				}
				// The deposit/loan choice is set before the start call, so the scenario reads the
				// right mode when it starts.
				_jinRongExperienceUIManager._jinRongScenarioFourUI._depositorloan = depositorloan.deposit;
				_jinRongExperienceUIManager._jinRongScenarioFourUI.StarttoScenarioFourto1();
				break;
			case 7://第四部分2[分支]：
				_jinRongExperienceUIManager.plotdescriptionPanel.gameObject.SetActive(true);
				if (_jinRongExperienceUIManager._IsfirstTime)
				{
					_jinRongExperienceUIManager._IsfirstTime = false;
				}
				// The loan branch also resets the approval count to 0 before it starts.
				_jinRongExperienceUIManager._jinRongScenarioFourUI.loanapprovalnum = 0;
				_jinRongExperienceUIManager._jinRongScenarioFourUI._depositorloan = depositorloan.loan;
				_jinRongExperienceUIManager._jinRongScenarioFourUI.StarttoScenarioFourto2();
				break;
			case 8:
				//开启剧本
				_jinRongExperienceUIManager.plotdescriptionPanel.gameObject.SetActive(true);
				if (_jinRongExperienceUIManager._IsfirstTime)
				{
					_jinRongExperienceUIManager._IsfirstTime = false;
				}
				_jinRongExperienceUIManager._jinRongScenarioOneUI.StarttoScenarioOne();
				break;
			case 9://第二部分[分支]
				//开启剧本
				_jinRongExperienceUIManager.plotdescriptionPanel.gameObject.SetActive(true);
				if (_jinRongExperienceUIManager._IsfirstTime)
				{
					_jinRongExperienceUIManager._IsfirstTime = false;
				}
				_jinRongExperienceUIManager._jinRongScenarioTwoUI.StarttoScenarioTwo();
				break;
			case 10://第三部分[分支]
				//开启剧本
				_jinRongExperienceUIManager.plotdescriptionPanel.gameObject.SetActive(true);
				if (_jinRongExperienceUIManager._IsfirstTime)
				{
					_jinRongExperienceUIManager._IsfirstTime = false;
				}
				_jinRongExperienceUIManager._jInRongScenarioThirdUI.StarttoScenarioThird();
				break;
			case 11://第四部分1[分支]:
				_jinRongExperienceUIManager.plotdescriptionPanel.gameObject.SetActive(true);
				if (_jinRongExperienceUIManager._IsfirstTime)
				{
					_jinRongExperienceUIManager._IsfirstTime = false;
				}
				_jinRongExperienceUIManager._jinRongScenarioFourUI._depositorloan = depositorloan.deposit;
				_jinRongExperienceUIManager._jinRongScenarioFourUI.StarttoScenarioFourto1();
				break;
			case 12://第四部分2[分支]：
				_jinRongExperienceUIManager.plotdescriptionPanel.gameObject.SetActive(true);
				if (_jinRongExperienceUIManager._IsfirstTime)
				{
					_jinRongExperienceUIManager._IsfirstTime = false;
				}
				_jinRongExperienceUIManager._jinRongScenarioFourUI.loanapprovalnum = 0;
				_jinRongExperienceUIManager._jinRongScenarioFourUI._depositorloan = depositorloan.loan;
				_jinRongExperienceUIManager._jinRongScenarioFourUI.StarttoScenarioFourto2();
				break;
			case 13://危机和解决[分支]:
				//关闭剧本
				if (_jinRongExperienceUIManager.plotdescriptionPanel.gameObject.activeSelf)
				{
					_jinRongExperienceUIManager.plotdescriptionPanel.gameObject.SetActive(false);
				}
				_jinRongExperienceUIManager._jinRongScenarioFiveUI.StartscenarioFive();
				break;
			case 14://结尾数据[分支]:
					//关闭剧本
				if (_jinRongExperienceUIManager.plotdescriptionPanel.gameObject.activeSelf)
				{
					_jinRongExperienceUIManager.plotdescriptionPanel.gameObject.SetActive(false);
				}
				_jinRongExperienceUIManager._jinRongScenarioFiveUI.SumProject();
				break;
			default:
				_jinRongExperienceUIManager._jinRongScenarioOneUI.StarttoScenarioOne();
				break;

		}
	}

	//结束程序
	public void Out()
	{
		// Application.Quit has no effect when running inside the Unity Editor.
		Application.Quit();
	}

	#region 流动性计算
	/// <summary>
	/// 当前期的被计算的项目
	/// </summary>
	public void computeAlldata()
	{
		// Each "late" field is copied from its current value before that value is overwritten, so
		// it keeps the previous period's figure. Example: qualityliquidassets 100, deposit 100,
		// loan 100 and currentliabilities 100 give assets 200, net outflow 100, coverage 200,
		// liabilities 200, ratio 100 and LDR 100.
		expectNum += 1;
		//1.合格优质流动性资产
		_indexdata._qualityliquidassets += _indexdata._deposit;//1个月内的存款
		//2.资金净流出(未来30天现金净流出)
		_indexdata._netout30flow = _indexdata._qualityliquidassets - _indexdata._loan;
		//流动性覆盖率实时数据
		_indexdata._liquiditycoveragelate = _indexdata._liquiditycoverage;
		//流动性覆盖率
		_indexdata._liquiditycoverage = (_indexdata._qualityliquidassets / _indexdata._netout30flow) * 100;

		//流动性比例计算
		//1.流动性负债
		_indexdata._currentliabilities += _indexdata._loan;
		//流动性比例实时数据
		_indexdata._liquidityratiolate = _indexdata._liquidityratio;
		//流动性比例
		_indexdata._liquidityratio = (_indexdata._qualityliquidassets / _indexdata._currentliabilities) * 100;

		//其他情况
		//流动性匹配率
		_indexdata._liquiditymatchingratelate = _indexdata._liquiditymatchingrate;
		_indexdata._liquiditymatchingrate =  (_indexdata._weightedsourcesoffunds / _indexdata._weightedcapitaluse) * 100;
		//HQLA=优质流动性资产/未来30天净现金流出 
		_indexdata._highqualityliquiditylate = _indexdata._highqualityliquidity;
		// Same formula as _liquiditycoverage, stored in its own field with its own previous-value
		// copy.
		_indexdata._highqualityliquidity = (_indexdata._qualityliquidassets / _indexdata._netout30flow) * 100;

		//LDR=贷款/存款
		_indexdata._LDR = (_indexdata._loan/ _indexdata._deposit) * 100;

	    //设置上期数值
		_jinRongExperienceUIManager._jinRongScenarioOneUI._alldefultbasevalue.Allcoordinatemouth.Add(_jinRongExperienceUIManager._jinRongScenarioOneUI._alldefultbasevalue.reportthemouth[expectNum]);
		_jinRongExperienceUIManager._jinRongScenarioOneUI._alldefultbasevalue.AllcoordinateChart.Add(_indexdata._LDR);
		_indexdata._defultallmouthliquiditygaplate = _defultallmouthliquiditygap;
		//当期的流动性缺口
		_Indexdata_liquiditygap();

		// Throws if a period with this number was already added.
		AllDataDictionary.Add(expectNum, _indexdata);
		//上传
		if (Planrecord.specialistChoose == 0)//自主
		{
			// The upload coroutine runs on this MonoBehaviour, so it stops if this object is
			// destroyed.
			StartCoroutine(_jinRongServiceManager.Viewdata_Post(_indexdata));
		}
	}

	/// <summary>
	/// 赋值期中的流动性缺口数据
	/// </summary>
	public void _Indexdata_liquiditygap()
	{
		// Clearing first matters because Dictionary.Add throws on a duplicate key, and this method
		// runs more than once per period. It then adds 13 horizons, from day1 to mouth240.
		_indexdata._liquiditygap.Clear();
		_indexdata._liquiditygap.Add(allmouth.day1, _indexdata._defultallmouthliquiditygaplate.Defultday1);
		_indexdata._liquiditygap.Add(allmouth.day7, _indexdata._defultallmouthliquiditygaplate.Defultday7);
		_indexdata._liquiditygap.Add(allmouth.mouth1, _indexdata._defultallmouthliquiditygaplate.Defultmouth1);
		_indexdata._liquiditygap.Add(allmouth.mouth3, _indexdata._defultallmouthliquiditygaplate.Defultmouth3);
		_indexdata._liquiditygap.Add(allmouth.mouth6, _indexdata._defultallmouthliquiditygaplate.Defultmouth6);
		_indexdata._liquiditygap.Add(allmouth.mouth12, _indexdata._defultallmouthliquiditygaplate.Defultmouth12);
		_indexdata._liquiditygap.Add(allmouth.mouth24, _indexdata._defultallmouthliquiditygaplate.Defultmouth24);
		_indexdata._liquiditygap.Add(allmouth.mouth36, _indexdata._defultallmouthliquiditygaplate.Defultmouth36);
		_indexdata._liquiditygap.Add(allmouth.mouth48, _indexdata._defultallmouthliquiditygaplate.Defultmouth48);
		_indexdata._liquiditygap.Add(allmouth.mouth60, _indexdata._defultallmouthliquiditygaplate.Defultmouth60);
		_indexdata._liquiditygap.Add(allmouth.mouth120, _indexdata._defultallmouthliquiditygaplate.Defultmouth120);
		_indexdata._liquiditygap.Add(allmouth.mouth180, _indexdata._defultallmouthliquiditygaplate.Defultmouth180);
		_indexdata._liquiditygap.Add(allmouth.mouth240, _indexdata._defultallmouthliquiditygaplate.Defultmouth240);
	}
	#endregion
	#region 公用方法
	/// <summary>
	/// 公用消息提示框
	/// </summary>
	/// <param name="text"></param>
	/// <param name="mode"></param>
	/// <param name="position"></param>
	/// <param name="size"></param>
	/// <param name="hideTime"></param>
	public void Message_show(string text, SelmerioMessgeBoxMode mode, Vector3 position, int size = 48, float hideTime = 0)
	{
		// Loads the shared message box under the UI manager's transform and sets it up in the
		// callback. With hideTime > 0 it schedules a tagged hide. With 0 it sets no hide timer and
		// calls close with the same tag, and the box stays until MessgeBox_hide.
		SingletonByClass<SelmerioUI>.instance.SelmerioUIBySync_load<SelmerioMessgeBox>(V =>
		{
			if (V != null)
			{
				V.transform.GetComponent<RectTransform>().anchoredPosition3D = position;
				V.style = mode;
				V.text = text;
				V.size = size;
				V.horizontal = true;
				V.Reveal();




				if (hideTime > 0)
				{
					new Selmerio.ai.core.SelmerioTime().timer(hideTime, () =>
					{
						// The box may have been hidden or destroyed before the timer fires, so it
						// is checked again first.
						if (V != null && V.isReveal) V.Hide();
					}, tag: "BeautyMirror_MessgeBox");
				}
				else
				{
					new Selmerio.ai.core.SelmerioTime().close(tag: "BeautyMirror_MessgeBox");
				}

			}
		}, _jinRongExperienceUIManager.transform);
	}
	/// <summary>
	/// 公用消息提示框隐藏
	/// </summary>
	/// <param name="text"></param>
	public void MessgeBox_hide(string text = null)
	{
		// With null or empty text it hides any shown message. Otherwise it hides the box only when
		// the text matches, so it does not close a different message that replaced it.
		SingletonByClass<SelmerioUI>.instance.SelmerioUIBySync_load<SelmerioMessgeBox>(V =>
		{
			if (V != null && V.isReveal)
			{
				if (string.IsNullOrEmpty(text) || text == V.text) V.Hide();
			}
		});
	}
	#endregion

	#endregion
}

/// <summary>
/// One plot entry built from a '|'-separated line.
/// </summary>
public class Description
{
	public string Title;
	public string IncidentText;
	public string Incidentdate;
	public string Incidentpeople;
	public string flowText;

	public Description(string content)
	{
		// Fields are filled only when there are exactly five parts, each trimmed. "A|B|C|D|E"
		// fills all five, and any other count leaves every field null.
		string[] contents = content.Split('|');

		if (contents.Length == 5)
		{
			Title = contents[0].Trim();
			IncidentText = contents[1].Trim();
			Incidentdate = contents[2].Trim();
			Incidentpeople = contents[3].Trim();
			flowText = contents[4].Trim();
		}
	}
}
/// <summary>
/// Splits text on the full-width '！' and turns each piece into a Description. A trailing '！' yields
/// an empty last piece and so an entry with null fields. The list is never cleared, so calling
/// InitPloDescription twice appends both sets.
/// </summary>
public class PloDescription
{
	public List<Description> DescriptionList = new List<Description>();

	public void InitPloDescription(string tex)
	{
		string[] texs = tex.Split('！');
		for (int i = 0, leng = texs.Length; i < leng; i++)
		{
			Description description = new Description(texs[i].Trim());
			DescriptionList.Add(description);
		}
	}
}
