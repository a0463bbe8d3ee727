/*
 * Loads the question bank and plot descriptions from StreamingAssets and sends login and progress
 * data to the server as form POSTs. Every public coroutine hands its work to Read or Post through
 * this object's StartCoroutine. Awake keeps one surviving instance across scene loads. Post reads
 * ServerAddress.txt on first use and appends the route to it. NewForm adds the last accepted
 * account and Planrecord.ilabID to every upload. Only Login_Post passes a callback, so a failed
 * upload is just logged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using LitJson;

/// <summary>
/// 服务管理：挂在跨场景保留的 "SeverManager" 上。读取 StreamingAssets 中的题库、剧情描述，
/// 按 ServerAddress.txt 中的服务器地址登录并上传进度、各期数据、总结和成绩。
/// 公开的协程由调用者启动，实际的读取和请求在本物体上运行，所以调用者所在场景切换时请求不会中断。
/// </summary>
public class JinRongServiceManager : MonoBehaviour
{
	public Question _questions = new Question();//题库
	public PloDescription _plodescription = new PloDescription();//剧情描述
	public Indexdata loadindexdata = new Indexdata();//自主模式开始时的本期数据，每次登录成功重新取得

	private static JinRongServiceManager survivor;//保留下来的服务管理
	private string serveraddress;//服务器地址
	/// <summary>
	/// Stays "" until a login is accepted, so uploads sent before that carry an empty account.
	/// </summary>
	private string account = "";//登录成功的账号

	void Awake()
	{
		// 重新加载登录场景时新建的这一个让位给保留的那一个；先隐藏，GameObject.Find 便只找到保留的
		if (survivor != null && survivor != this)
		{
			// Destroy takes effect only at the end of the frame. Deactivating first hides this
			// duplicate from GameObject.Find, which searches active objects only.
			gameObject.SetActive(false);
			Destroy(gameObject);
			return;
		}
		// The static field outlives scene loads, so every later copy compares itself against this
		// first instance.
		survivor = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// 读取题库（每次读取都是一套新的题目）
	/// </summary>
	public IEnumerator ReadquestionLoad()
	{
		// The lambda runs only when the read succeeds. On failure the previous _questions stays in
		// place.
		yield return StartCoroutine(Read("Question.txt", text =>
		{
			_questions = new Question();
			_questions.InitQuestion(text);
		}));
	}

	/// <summary>
	/// 读取剧情描述
	/// </summary>
	public IEnumerator ReadquestionLoadsence()
	{
		yield return StartCoroutine(Read("PloDescription.txt", text =>
		{
			_plodescription = new PloDescription();
			_plodescription.InitPloDescription(text);
		}));
	}

	/// <summary>
	/// 登录：成功时 callback(null, 用户信息 name/major/studentid)，被拒绝或连不上时 callback(原因, null)
	/// </summary>
	public IEnumerator Login_Post(string account, string password, Action<string, JsonData> callback)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		form.Add("account", account);
		form.Add("password", password);
		yield return StartCoroutine(Post("login", form, (error, text) =>
		{
			// A request that fails, including one with an HTTP error status, arrives with error
			// set. It gets a null reply and is reported as a connection failure.
			JsonData reply = error == null ? JsonMapper.ToObject(text) : null;
			if (reply == null)
			{
				callback("无法连接服务器", null);
			}
			else if ((int)reply["result"] != 1)
			{
				callback((string)reply["error"], null);
			}
			else
			{
				// Only an accepted login stores the account and resets loadindexdata. A rejected
				// attempt leaves the previous account and data untouched.
				this.account = account;
				loadindexdata = new Indexdata();
				callback(null, reply);
			}
		}));
	}

	/// <summary>
	/// 上传进度
	/// </summary>
	public IEnumerator Gamespeed_Post()
	{
		Dictionary<string, string> form = NewForm();
		form.Add("mode", Planrecord.specialistChoose.ToString());
		form.Add("plan", Planrecord.Allplannum.ToString());
		yield return StartCoroutine(Post("gamespeed", form));
	}

	/// <summary>
	/// 上传本期指标数据
	/// </summary>
	public IEnumerator Viewdata_Post(Indexdata indexdata)
	{
		Dictionary<string, string> form = NewForm();
		// The whole Indexdata goes as one JSON string, including both record lists and the
		// previous-period gap object.
		form.Add("data", JsonMapper.ToJson(indexdata));
		yield return StartCoroutine(Post("viewdata", form));
	}

	/// <summary>
	/// 上传FTP曲线选择
	/// </summary>
	public IEnumerator ftpdata_Post(Indexdata indexdata)
	{
		Dictionary<string, string> form = NewForm();
		form.Add("short", indexdata.shortftpvalue);
		form.Add("middle", indexdata.middleftpvalue);
		form.Add("long", indexdata.longftpvalue);
		yield return StartCoroutine(Post("ftpdata", form));
	}

	/// <summary>
	/// 上传存款：存款合计、加权资金来源和存款记录
	/// </summary>
	public IEnumerator Deposit_Post(Indexdata indexdata)
	{
		Dictionary<string, string> form = NewForm();
		form.Add("deposit", indexdata._deposit.ToString());
		form.Add("sources", indexdata._weightedsourcesoffunds.ToString());
		form.Add("records", JsonMapper.ToJson(indexdata.alldepositdataArr));
		yield return StartCoroutine(Post("deposit", form));
	}

	/// <summary>
	/// 上传贷款：贷款合计、加权资金运用和贷款记录
	/// </summary>
	public IEnumerator Loan_Post(Indexdata indexdata)
	{
		Dictionary<string, string> form = NewForm();
		form.Add("loan", indexdata._loan.ToString());
		form.Add("uses", indexdata._weightedcapitaluse.ToString());
		form.Add("records", JsonMapper.ToJson(indexdata.allloandataArr));
		yield return StartCoroutine(Post("loan", form));
	}

	/// <summary>
	/// 上传各期限流动性缺口（缺口计算刚更新过的那一份）
	/// </summary>
	public IEnumerator fluiditycycle_Post(Indexdata indexdata)
	{
		Dictionary<string, string> form = NewForm();
		// Only the previous-period gap object is serialized here; _liquiditygap is not sent.
		form.Add("gap", JsonMapper.ToJson(indexdata._defultallmouthliquiditygaplate));
		yield return StartCoroutine(Post("fluiditycycle", form));
	}

	/// <summary>
	/// 上传总结（三栏）
	/// </summary>
	public IEnumerator Summarize_post(string title1, string title2, string title3)
	{
		Dictionary<string, string> form = NewForm();
		form.Add("title1", title1);
		form.Add("title2", title2);
		form.Add("title3", title3);
		yield return StartCoroutine(Post("summarize", form));
	}

	/// <summary>
	/// 上传成绩（平台模式带平台id）
	/// </summary>
	public IEnumerator Scoreset()
	{
		Dictionary<string, string> form = NewForm();
		form.Add("mode", Planrecord.specialistChoose.ToString());
		form.Add("score", Planrecord.topicscroce.ToString());
		yield return StartCoroutine(Post("score", form));
	}

	//账号和平台id随每次上传
	Dictionary<string, string> NewForm()
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		form.Add("account", account);
		// Dictionary.Add throws on a duplicate key, so callers must not add account or id again.
		form.Add("id", Planrecord.ilabID);
		return form;
	}

	//读取 StreamingAssets 中的文本
	IEnumerator Read(string file, Action<string> callback)
	{
		// Going through UnityWebRequest lets the same path work where streamingAssetsPath is a URL
		// rather than a folder, as on Android or WebGL.
		UnityWebRequest www = UnityWebRequest.Get(Application.streamingAssetsPath + "/" + file);
		yield return www.SendWebRequest();
		// On failure the callback is skipped, so callers get no result and keep their earlier
		// data.
		if (www.error != null)
		{
			Debug.LogError(file + " 读取失败：" + www.error);
		}
		else
		{
			callback(www.downloadHandler.text);
		}
	}

	//向服务器 POST 表单，callback(错误, 回复文本)
	IEnumerator Post(string route, Dictionary<string, string> form, Action<string, string> callback = null)
	{
		// The address is read once and cached. If the read fails, serveraddress stays empty, this
		// request goes to the route alone, and the next Post tries the file again.
		if (string.IsNullOrEmpty(serveraddress))
		{
			// Yielding the IEnumerator runs Read as a nested coroutine, which finishes before the
			// POST is built.
			yield return Read("ServerAddress.txt", text => serveraddress = text.Trim());
		}
		// The address is used exactly as written with the route appended, so it must end in a
		// slash for the route to become the last path segment.
		UnityWebRequest www = UnityWebRequest.Post(serveraddress + route, form);
		yield return www.SendWebRequest();
		if (www.error != null)
		{
			Debug.LogError(route + " 请求失败：" + www.error);
		}
		if (callback != null)
		{
			// Text is passed only when error is null, so the two are never both set.
			callback(www.error, www.error == null ? www.downloadHandler.text : null);
		}
	}
}
