/*
 * Base platform adapter. Its virtual members give the default login, logout, update check and
 * binding behavior, and its protected imp methods call static methods on an Android Java helper
 * class. Init must run first, because impInitSdk creates the shared AndroidJavaClass that every
 * other imp call and SetExtraInfo use. Subclasses override the flags and login steps per platform,
 * and PlatformFactory picks which one to build.
 */
using UnityEngine;


public class PlatformHelper
{
    // 平台名称定义
    public static PlatformType PlatType = PlatformType.mgd;




    public virtual bool NeedCenter
    {
        get { return false; }
    }
    public virtual bool NeedBind
    {
        get { return true; }
    }
    

    private float clientVersion;
    private string downloadUrl;

    public virtual void Init()
    {
        impInitSdk();
    }

    /// <summary>
    /// Stores the server-reported version and download link that CheckUpdateSelf reads later.
    /// </summary>
    public void SetUpdateInfo(float clientVersion, string downloadUrl)
    {
        this.clientVersion = clientVersion;
		this.downloadUrl = downloadUrl;
    }

    public virtual void CheckUpdate()
    {
       CheckUpdateSelf();
    }

    protected void CheckUpdateSelf()
    {
        // Example: clientVersion 1.3 with Application.version "1.2" shows the prompt, while an
        // equal or older version does nothing. Button index 0 opens downloadUrl.
        if (clientVersion > float.Parse(Application.version, System.Globalization.CultureInfo.InvariantCulture))
        {
            UIMessageBox.Create(null, new MessageBoxData("发现新版本，是否前往下载？", false), (n) =>
            {
                if (n == 0)
                {
                    Application.OpenURL(downloadUrl);
                }
            });
        }
    }

    protected void NotCheckUpdate()
    {
    }

    public virtual void Login()
    {
        impLogin(false);
    }

    public virtual void LoginFinish(string session)
    {
        // The session goes in the third argument, and the first two are passed empty.
        StateAccount.instance.LoginGame(string.Empty, string.Empty, session);
    }

    public virtual bool IsLogin()
    {
        // Counts as logged in when the SDK returns a non-empty session id.
        return !string.IsNullOrEmpty(GetSID());
    }

    public virtual string GetSID()
    {
        return impGetSID();
    }

    public virtual void QuickLogin()
    {
    }

    public virtual void Logout()
    {
        impLogout();
    }

    public virtual void LogoutFinish(string data)
    {
        // Logout completion returns to the GameStart scene.
        SceneManager.Share.GotoNextScene("GameStart");
    }

    public virtual void SwitchAccount()
    {
    }

    public virtual void EnterUserCenter()
    {
        impEnterUserCenter();
    }

    public virtual void OnLogout()
    {
    }

    public virtual void Bind()
    {
    }

    public virtual void OnBind(string data)
    {
    }

    public virtual bool IsBind()
    {
        return false;
    }

	/// <summary>
    /// 平台接口封装
    /// </summary>
    private static AndroidJavaClass platHelperJavaClass;

    protected void impInitSdk()
    {
        // Static, so all helper instances share one Java class handle.
        platHelperJavaClass = new AndroidJavaClass("com.lorberen.platform.platHelper");        
        platHelperJavaClass.CallStatic("InitSDK");
    }
	/// <summary>
	///  登录界面,bForce:是否强制登陆
	/// </summary>

    protected void impLogin(bool bForce)
    {
        platHelperJavaClass.CallStatic("Login", bForce);
    }
    /// <summary>
	///退出轮坛,在commonm帐号体系中为退出登陆界面
	/// </summary>
    protected void impLogout()
    {
        platHelperJavaClass.CallStatic("Logout");
    }
    /// <summary>
    /// 获取身份认证信息
    /// </summary>
    protected string impGetSID()
    {        
        return platHelperJavaClass.CallStatic<string>("GetSessionId");
    }
    /// <summary>
    /// 进入用户中心
    /// </summary>
    protected void impEnterUserCenter()
    {
        platHelperJavaClass.CallStatic("EnterUserCenter");
    }
    /// <summary>
    /// 获取调试模式
    /// </summary>
    protected bool impGetDebugMode()
    {        
        return platHelperJavaClass.CallStatic<bool>("GetDebugMode");
    }

    public void SetExtraInfo(int id, string val)
    {
        platHelperJavaClass.CallStatic("SetExtraInfo", id, val);
    }
}
