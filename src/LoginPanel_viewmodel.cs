/*
 * Holds the login form's bound account, password and error values. onLogin runs
 * JinRongServiceManager.Login_Post; its callback either shows the error in red or saves the
 * credentials and student info to PlayerPrefs and leaves for the learning module.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 登录界面的数据：账号、密码和错误提示，和 LoginPanel_view 挂在同一物体上
/// </summary>
public class LoginPanel_viewmodel : MonoBehaviour {
	public Bindable<string> Login_account = new Bindable<string>();
	public Bindable<string> Login_password = new Bindable<string>();
	public Bindable<LoginError> Login_error = new Bindable<LoginError>();

	/// <summary>
	/// 账号和密码都有内容时登录按钮才可用
	/// </summary>
	public void inputFiled_onVlueChanged(){
		// Runs on each input change. For example, an account with an empty password keeps the
		// button disabled.
		GetComponent<LoginPanel_view>().login_btn.interactable = !string.IsNullOrEmpty(Login_account.Value) && !string.IsNullOrEmpty(Login_password.Value);
	}

	/// <summary>
	/// 登录：成功后保存账号、密码和学生信息，进入学习模块
	/// </summary>
	public void onLogin(){
		string account = Login_account.Value;
		string password = Login_password.Value;
		StartCoroutine(GetComponent<LoginPanel_view>().jinRongServiceManager.Login_Post(account, password, (error, user) =>
		{
			if (error != null)
			{
				// Setting Login_error.Value is what makes the bound view show the message; the
				// method then returns, so nothing is saved.
				Login_error.Value = new LoginError(Color.red, error, 3);
				return;
			}
			PlayerPrefs.SetString("Login_account_InputField", account);
			PlayerPrefs.SetString("Login_password_InputField", password);
			// The user fields come from the login reply, which holds name, major and studentid.
			PlayerPrefs.SetString("full_name", (string)user["name"]);
			PlayerPrefs.SetString("Majorname", (string)user["major"]);
			PlayerPrefs.SetString("StudentID", (string)user["studentid"]);
			LoginSuccess();
		}));
	}

	/// <summary>
	/// 登录成功：经加载场景进入学习模块
	/// </summary>
	public void LoginSuccess(){
		Globe.nextSceneName = "JinRongStart";
		// Build index 1 is the loading scene, which reads Globe.nextSceneName, so the name must be
		// set before this call.
		SceneManager.LoadSceneAsync(1);
	}
}
