/*
 * Runs the account screen, which has a nickname panel with random name and icon buttons and a
 * login panel with account and password fields. Start reads the nickname and forbidden-word tables
 * and wires the buttons. It then fills the nickname box and icon from the login history, or with
 * random ones when the history is empty. Every entry route ends in LoginGame. LoginGame validates
 * the name and loads the saved user, then opens nickname setup for a new player, reports a wrong
 * password, or calls LoginGameSuccessed. LoginGameSuccessed records the account in the history,
 * fills any missing user data, saves when needed and loads the main menu.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
///     Sample state handler: Login state
/// </summary>
public class StateAccount : SceneState
{
	/// <summary>
	/// Set in Awake, so it points to whichever StateAccount woke last.
	/// </summary>
	public static StateAccount instance;

    GameObject PanelLogin;//登录账号界面
    GameObject PanelNickName;//引导界面头
    GameObject iconBtn; //按钮换头像
    UISprite iconSpr; //头像
    UIInput accountInput; //登录名
    UIPopupList popupList; //登录列表

    UIInput LInputAccount;  //登录ID输入
    UIInput LInputPassword; //登陆密码输入
    GameObject buttonRegister;  //按钮注册
    GameObject buttonLogin; //按钮登录
	GameObject loginBoard;

    GameObject tencentPlatform;
    public List<List<string>> nameList;                  //玩家名列表
    public List<List<string>> forbiddenWords;            //禁用词组

    string iconName;  // 成功后头像名
    string lastIconName; //上一次成功头像名

    bool isfirstLog = false;

	void Awake()
	{
		instance = this;
	}


    void Start ()
    {
        Init();
        FieldForLastUser();
        GameRuntimeData.chooseModel = 6;
    }

    void Init()
    {
        // Both tables must be loaded before FieldForLastUser and the dice button ask for random
        // names, or before any name is checked for forbidden words.
        nameList = GenericHelper.ReadCSV("documents/nicknames");
        forbiddenWords = GenericHelper.ReadText("documents/forbiddenWords");

        GameObject buttonRanNicknameMain = GenericHelper.FindChildByName(gameObject, "btnDice");
		loginBoard = GenericHelper.FindChildByName(gameObject,"LogBoard");
        PanelNickName = GenericHelper.FindChildByName(gameObject,"Anchorbottom");
        iconBtn = GenericHelper.FindChildByName(PanelNickName,"BtnIcon");
        GameObject buttonLoginMain = GenericHelper.FindChildByName(PanelNickName,"btnEnter");

        GameObject inputAccountMain = GenericHelper.FindChildByName(PanelNickName, "InputAccount");
        GameObject iconSpriteMain = GenericHelper.FindChildByName(PanelNickName, "Icon");

        accountInput = inputAccountMain.GetComponent<UIInput>();
        iconSpr = iconSpriteMain.GetComponent<UISprite>();

        // This passes the nickname box text as the account to load, and LoginGame validates it.
        UIEventListener.Get(buttonLoginMain).onClick = delegate
        {
            LoginGame(accountInput.value);
        };
        // The first handler replaces any existing one with =, and the next two are added. A click
        // therefore sets a new icon, rebinds the icon button, and then puts a random name in the
        // box, in that order.
        UIEventListener.Get(buttonRanNicknameMain).onClick = delegate
        {
            SetRandomIcon();
        };
        UIEventListener.Get(buttonRanNicknameMain).onClick += delegate
        {
            SetIconBtn();
        };
        UIEventListener.Get(buttonRanNicknameMain).onClick += delegate
        {
            accountInput.value = Utility.GetRandomName(nameList);
        };

        PanelLogin = GenericHelper.FindChildByName(gameObject, "PnlLogin");
        GameObject loginAccountMain = GenericHelper.FindChildByName(PanelLogin, "LInputAccount");
        GameObject loginPasswordMain = GenericHelper.FindChildByName(PanelLogin, "LInputPassword");

        LInputAccount = loginAccountMain.GetComponent<UIInput>();
        LInputPassword = loginPasswordMain.GetComponent<UIInput>();

        EventDelegate.Add(LInputAccount.onChange, delegate
        {
            OnContextChange();
        });
        EventDelegate.Add(LInputPassword.onChange, delegate
        {
            OnContextChange();
        });

        buttonRegister = GenericHelper.FindChildByName(gameObject, "LBtnReg");
        buttonLogin = GenericHelper.FindChildByName(gameObject, "LBtnLogin");
        UIEventListener.Get(buttonRegister).onClick = delegate
        {
            OnRegister();
        };
        UIEventListener.Get(buttonLogin).onClick = delegate
        {
            OnLogin();
        };
        // Both panels start visible, and the platform node starts hidden.
        PanelNickName.SetActive(true);
        tencentPlatform = GenericHelper.FindChildByName(gameObject, "Tencent");
        PanelLogin.SetActive(true);
        tencentPlatform.SetActive(false);
    }

    void FieldForLastUser()
    {
		// isfirstLog becomes true only when the history has no account, and loginBoard is shown
		// only in that case.
		if (string.IsNullOrEmpty (LoginHistory.Instance().GetInfo()))
		{
			isfirstLog = true;
		}
		loginBoard.SetActive (isfirstLog);
        accountInput.value = LoginHistory.Instance().GetInfo();
        iconSpr.spriteName = LoginHistory.Instance().GetIcon();

        // If the history is empty, the box gets a random nickname and the icon gets a random icon
        // name.
        if (string.IsNullOrEmpty(accountInput.value))
        {
            accountInput.value = Utility.GetRandomName(nameList);
        }
        if (string.IsNullOrEmpty(iconSpr.spriteName))
        {
            iconSpr.spriteName = Utility.GetRandomIconName();
        }
    }
	void SetNotFirstLog()
	{

	}
    #region 登?部?
    public void OnContextChange()
    {

    }

    public void OnLogin()
    {     
        if (!CheckNameCondition(LInputAccount))
        {
            return;
        }
        // The account was already checked above. LoginGame repeats that check only when the login
        // panel's account equals the nickname box text.
        LoginGame(LInputAccount.value, LInputPassword.value);
    }

    public void OnRegister() 
    {
        if (!CheckNameCondition(LInputAccount))
        {
            return;
        }

        // Register and login make the same call. LoginGame decides from the loaded save whether
        // the account is new.
        Dictionary<string, string> data = new Dictionary<string, string>();
        data["name"] = LInputAccount.value;
        data["pass"] = LInputPassword.value;
        LoginGame(data["name"], data["pass"]);
    }

    public void OnLBtnLogin()
    {
        
    }

    public void OnLBtnQuickLogin()
    {
        Debug.Log("ButtonQuickLogin");
        PanelNickName.SetActive(false);
        if (PlatformHelper.PlatType == PlatformType.ShouGui)
        {
            // With all parameters left at their defaults, the account passed is the empty string.
            LoginGame();
        }
        else
        {
            PlatformFactory.getPlatformHelper().Login();
        }
    }
    #endregion
    #region 登?

    /// <summary>
    /// 登录游戏
    /// </summary>
    /// <param name="account">账号，缺省为default</param>
    /// <param name="password">密码，缺省为空</param>
    /// <param name="platstr">平台字符</param>
    public void LoginGame(string account = "", string password = "", string platstr = "")
    {
        // The nickname box is checked only when it holds the account; OnLogin and OnRegister have
        // checked the login panel's account.
        if (account == accountInput.value && !CheckNameCondition(accountInput))
        {
            return;
        }

        if (CheckForbiddenWords(account))
        {
            return;
        }

        // The loaded account decides the path: an empty Account means a new player and opens the
        // nickname setup, otherwise login finishes once the password matches the saved one.
        GameDataMng.UserInfo = UserInfo.Load(account);

        if (string.IsNullOrEmpty(GameDataMng.UserInfo.IconName))
        {
            GameDataMng.UserInfo.IconName = iconSpr.spriteName;
        }
        if (string.IsNullOrEmpty(GameDataMng.UserInfo.Account))
        {
             // For a new account, the nickname box gets a fresh random name, only the nickname
             // panel is shown, and a new icon is drawn.
             accountInput.value = Utility.GetRandomName(nameList);
            PanelLogin.SetActive(false);
            PanelNickName.SetActive(true);
            tencentPlatform.SetActive(false);
            SetRandomIcon();
            // This replaces the btnEnter handler set in Init, so the next press creates a player
            // with the password given here instead of calling LoginGame again.
            UIEventListener.Get(GenericHelper.FindChildByName(PanelNickName, "btnEnter")).onClick = delegate { CreatePlayer(accountInput.value, password); };
        }
        else if (GameDataMng.UserInfo.Password != password)
        {
            UIMessageBox.Create(new MessageBoxData("密码错误！", true));
        }
        else
        {
            LoginGameSuccessed(true);
        }
    }

    /// <summary>
    /// 创建玩家
    /// </summary>
    /// <param name="nickName"></param>
    /// <param name="password">密码，缺省为空</param>
    public void CreatePlayer(string nickName, string password = "")
    {
        // The nickname box is checked rather than nickName. Both are the same text when the call
        // comes from the btnEnter handler.
        if (!CheckNameCondition(accountInput))
        {
            return;
        }
        if (CheckForbiddenWords(nickName))
        {
            return;
        }
        // A name with a save is taken: a new player under it would overwrite that save.
        if (!string.IsNullOrEmpty(UserInfo.Load(nickName).Account))
        {
            UIMessageBox.Create(new MessageBoxData("昵称已存在！换个名字试试。", true));
            return;
        }

        GameDataMng.UserInfo = new UserInfo(nickName);
        // Default roles, missions, stage data and costumes are set up before the icon, password
        // and register time are stored, and then the new user is saved.
        InitUserInfoData();
        GameDataMng.UserInfo.IconName = iconSpr.spriteName;
        GameDataMng.UserInfo.Password = password;
        GameDataMng.UserInfo.registerTime = ServerTime.CurrentSecond;
        UserInfoUtil.Save();
        LoginGameSuccessed(true);
    }

    /// <summary>
    /// 账号合法性检查
    /// </summary>
    bool CheckNameCondition(UIInput uiInputAccount)
    {
        char[] accountChars = uiInputAccount.value.ToCharArray();
        // This fails on an empty value or on a first character that trims to nothing. For example,
        // " abc" is rejected, while "a bc" passes.
        if (string.IsNullOrEmpty(uiInputAccount.value) || string.IsNullOrEmpty(accountChars[0].ToString().Trim()))
        {
            MessageBoxData msgData = new MessageBoxData();
            msgData.body = "账号或者首字母不能为空";
            msgData.Single = true;
            UIMessageBox.Create(msgData);
            return false;
        }
        return true;
    }
    /// <summary>
    /// 禁用词检查
    /// </summary>
    /// <returns></returns>
    bool CheckForbiddenWords(string nickname)
    {
        // Checks every substring: i + 1 is the length and j the start, and each length is looked
        // up only in forbiddenWords[i], the list for that length. Lengths past the last list hold
        // no forbidden words.
        for (int i = 0; i < nickname.Length && i < forbiddenWords.Count; i++)
        {
            for (int j = 0; j < nickname.Length - i; j++)
            {
                char[] outNickname = new char[i + 1];
                nickname.CopyTo(j, outNickname, 0, i + 1);
                string word = new string(outNickname);
                // Substrings are lowercased before the lookup, so the entries in the word lists
                // only match in lowercase. For "Ab" with two lists, "a" and "b" are looked up in
                // list 0, and "ab" in list 1.
                word = word.ToLower();
                if (forbiddenWords[i].Contains(word))
                {
                    UIMessageBox.Create(new MessageBoxData("含有禁用词！换个名字试试。", true));
                    return true;
                }
            }
        }
        return false;
    }
    #endregion
    #region 推荐昵称

    // 随机头像
    void SetIconBtn()
    {
        // Assigning with = means repeated dice clicks leave the icon button with just one handler.
        UIEventListener.Get(iconBtn).onClick =delegate{
            SetRandomIcon();
        };
    }

    void SetRandomIcon()
    {
        // The loop draws again until the name differs from the last icon shown. On the first call
        // both fields are null, so it draws at least once.
        while (iconName == lastIconName)
        {
            iconName = Utility.GetRandomIconName();
        }
        lastIconName = iconName;
        iconSpr.spriteName = iconName;
    }
    #endregion

    #region 功能函数
    void InitUserInfoData()
    {
        GameDataMng.UserInfo.SetRole();
        GameDataMng.UserInfo.SetUserMissions();
        GameDataMng.UserInfo.SetHappyMissionList();
        GameDataMng.UserInfo.SetStageCompleteInfo();
        GameDataMng.UserInfo.SetActivityMissionList();
        GameDataMng.UserInfo.SetActiveAmountInfos();
        GameDataMng.UserInfo.SetCostumeList();
        GameDataMng.UserInfo.SetStageMission();
    }
    private void LoginGameSuccessed(bool isWeb = false)
    {
        // 记住玩家登录的账号
        LoginHistory.Instance().SetInfo(GameDataMng.UserInfo.Account);
        LoginHistory.Instance().SetIconInfo(GameDataMng.UserInfo.IconName);
        // The active-amount list is rebuilt when it holds fewer than seven entries.
        if (GameDataMng.UserInfo.activeAmountInfos.Count < 7)
        {
            GameDataMng.UserInfo.SetActiveAmountInfos();
        }
        if (GameDataMng.UserInfo.taskInfos.Count == 0)
        {
            GameDataMng.UserInfo.SetTaskInfos();
        }
        // A user with an earlier recorded login has the guide marked finished and saved. A user
        // whose LastLoginTime is still 0 keeps the guide.
        if (GameDataMng.UserInfo.LastLoginTime != 0 && ServerTime.CurrentSecond > GameDataMng.UserInfo.LastLoginTime)
        {
            GameDataMng.UserInfo.finishGuide = true;
            UserInfoUtil.Save();
        }

        string deviceId = TalkingDataHelper.GetDeviceId();
        // The analytics account is keyed by device id and named after the player. It is skipped
        // when no account object is returned.
        TDGAAccount account = TalkingDataHelper.SetAccount(deviceId);
        if (account != null)
        {
            account.SetAccountName(GameDataMng.UserInfo.Account);
            account.SetLevel(GameDataMng.UserInfo.Level);
            account.SetAccountType(AccountType.REGISTERED);
        }
        
        // When the current second is past TodayEndTime of the last login, the scene changes only
        // after the save completes. Otherwise it changes at once.
        bool SignIn = ServerTime.CurrentSecond >ServerTime.TodayEndTime(GameDataMng.UserInfo.LastLoginTime);
        if(SignIn)
        {
            UserInfoUtil.Save(()=>{ SceneManager.Share.GotoNextScene("MainMenu"); });
        }
        else
        {
            SceneManager.Share.GotoNextScene("MainMenu");
        }
    }
    #endregion
}
