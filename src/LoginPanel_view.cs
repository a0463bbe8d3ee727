/*
 * Runs the login screen: on start, a page URL carrying an id logs in directly, the input fields
 * and buttons are wired to the view model, saved credentials are restored, and two question loads
 * begin. Typed account and password values are pushed into the view model. Error changes raised by
 * the view model are shown in the message text and can be cleared after a delay.
 * Planrecord.specialistChoose records the entry path: 0 for the login button, 1 for the specialist
 * button and 2 for a URL id.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class LoginPanel_view : SingletonByMonoBehaviour<LoginPanel_view> {
    [HideInInspector]
    public InputField account_InputField;
    [HideInInspector]
    public InputField password_InputField;
	[HideInInspector]
	public Text Error_text;
	[HideInInspector]
    public Button login_btn;

	public Button specialistbtn;

	LoginPanel_viewmodel loginPanel_viewmodel;

	public JinRongServiceManager jinRongServiceManager;

	string str666;


	void Awake () {
		Screen.SetResolution(1920, 946, false);

		//设置登录编辑框
		loginPanel_viewmodel = transform.GetComponent<LoginPanel_viewmodel>();
		// Error messages reach the screen only through this subscription to the view model's error
		// value.
		loginPanel_viewmodel.Login_error.onValueChanged += error_onValueChanged;
		jinRongServiceManager = GameObject.Find("SeverManager").GetComponent<JinRongServiceManager>();
	}

	void Start()
	{
		//传学生id 直接顺利登录
		str666 = Application.absoluteURL;
		if(str666.Contains("?")){

			// Everything up to and including the last '?' is stripped, and then "id=" is removed,
			// so a URL ending in "?id=42" yields "42".
			string s11 = str666.Substring(0,str666.LastIndexOf('?')+1);  

			string kk = str666.Replace(s11, "");

			kk = kk.Replace("id=", "");

			//给链接id
			Planrecord.ilabID = kk;

			Planrecord.Allplannum = 0;//执行的方案数为0取字典表顺序的最前面初始化舞台。
			Planrecord.specialistChoose = 2;

			loginPanel_viewmodel.LoginSuccess();
		}

		// OnInitialize must run before OnRevealed_callback, because it assigns the input fields
		// that the restore step writes into.
		OnInitialize();
		OnRevealed_callback(1);

		//读取大题集
		StartCoroutine(jinRongServiceManager.ReadquestionLoad());
		StartCoroutine(jinRongServiceManager.ReadquestionLoadsence());

	}

    /// <summary>
    /// 按钮事件
    /// </summary>
    public void OnInitialize() {
		//退出
        transform.Find("Quit").GetComponent<Button>().onClick.AddListener(()=> {
			onQuit();
		});

		//账户
		account_InputField = transform.Find("account_InputField").GetComponent<InputField>();
		account_InputField.onValueChanged.AddListener((str)=> {
			loginPanel_viewmodel.Login_account.Value = str;
			loginPanel_viewmodel.inputFiled_onVlueChanged();
		});

		//密码
		password_InputField = transform.Find("password_InputField").GetComponent<InputField>();
		password_InputField.onValueChanged.AddListener((str)=> {
			loginPanel_viewmodel.Login_password.Value = str;
			loginPanel_viewmodel.inputFiled_onVlueChanged();
		});

		//log提示
		GameObject prefab = transform.Find("messagetext").gameObject;
		Error_text = prefab.GetComponentInChildren<Text>();
		Error_text.text = "";


		//登录界面
		login_btn = transform.Find("Loginbtn").GetComponent<Button>();
		login_btn.onClick.AddListener(() => {
			//标识出老师从登录界面进来
			Planrecord.specialistChoose = 0;
			loginPanel_viewmodel.onLogin();
		});
        // The login button starts disabled.
        login_btn.interactable = false;

		//专家 跳过登录界面
		specialistbtn = transform.Find ("specialistbtn").GetComponent<Button>();
		specialistbtn.onClick.AddListener(() => {
			Planrecord.Allplannum = 0;
			//标识出专家从登录界面进来
			Planrecord.specialistChoose = 1;
			loginPanel_viewmodel.LoginSuccess();
		});
	}

	

	/// <summary>
	/// 加载账号或密码
	/// </summary>
	public void OnRevealed_callback(byte layer){
		// Setting the text fires the onValueChanged listeners, so restored values also reach the
		// view model. The account is always restored, but the saved password is restored only when
		// layer is 1.
		account_InputField.text = PlayerPrefs.GetString("Login_account_InputField", string.Empty);

		if (layer == 1)
			password_InputField.text = PlayerPrefs.GetString ("Login_password_InputField", string.Empty);
		else
			password_InputField.text = string.Empty;
	}

	/// <summary>
	/// 显示登录或密码错误提示
	/// </summary>
	void error_onValueChanged (LoginError oldvalue, LoginError newvalue){
		
		Error_text.color = newvalue.color;
		Error_text.text = newvalue.error;

		// Cancelling a pending hide stops an older timer from clearing a newer message. A hideTime
		// of 0 keeps the message until it is replaced.
		if (this.IsInvoking ("Error_hide"))
			this.CancelInvoke ("Error_hide");
		if (newvalue.hideTime > 0)
		{
			Invoke ("Error_hide" , newvalue.hideTime);
		}
	}

	void Error_hide (){
		// Assigning an empty error runs error_onValueChanged again with hideTime 0, which blanks
		// the text.
		loginPanel_viewmodel.Login_error.Value = new LoginError (Color.white, string.Empty, 0);
	}

	/// <summary>退出</summary>
	public void onQuit(){

		Application.Quit ();

	}

}

/// <summary>
/// 登录错误提示信息
/// </summary>
public class LoginError
{
	public Color color = Color.white;
	public string error = string.Empty;
	/// <summary>
	/// This is the delay in seconds before the message is auto-cleared. A value of 0 means it is
	/// never auto-cleared.
	/// </summary>
	public byte hideTime = 0;
	//构造函数
	public LoginError(Color color, string error, byte hideTime)
	{
		this.color = color;
		this.error = error;
		this.hideTime = hideTime;
	}
}
