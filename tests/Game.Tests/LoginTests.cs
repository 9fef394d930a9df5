/*
 * Drives the GameStart login scene through Host by typing into inputs, clicking buttons and
 * running frames. It then checks the Host.Show text, the loaded scene and the saves that
 * UserInfo.Load reads back. Each xUnit test gets a new instance, so the constructor points
 * GAME_DATA_DIR at a new temporary directory and clears the cached LoginHistory and platform
 * helper before Host.Start. Every test therefore begins with no recorded player. Dispose puts
 * PlatType, the cached helper and the variable back and deletes the directory. Logged captures
 * console output so tests can see which platform helper calls ran.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The login scene GameStart (J1 to J4), the platform SDK (J5) and the channel stores (J6).
/// </summary>
public class LoginTests : IDisposable
{
    /// <summary>
    /// (?m) makes ^ and $ match at each line of the multi-line Show output. The pattern passes when
    /// one line is the nickname input holding one of the ten first words joined to one of the ten
    /// second words, e.g. "input InputAccount: GoldenOwl". A typed name such as Typed does not
    /// match.
    /// </summary>
    private const string Nickname = "(?m)^input InputAccount: (Swift|Lucky|Brave|Happy|Silver|Blue|Sunny|Quiet|Little|Golden)(Fox|Cat|Bear|Owl|Moon|Wind|Star|River|Cloud|Deer)$";
    /// <summary>
    /// The exact texts LabelBody must contain for an empty or space-led name and for a name with a
    /// forbidden word. Tests compare them with Contains against the Show output.
    /// </summary>
    private const string EmptyName = "账号或者首字母不能为空";
    private const string ForbiddenName = "含有禁用词！换个名字试试。";

    /// <summary>
    /// Kept so Dispose can restore the process's own value, including null when the variable was
    /// unset.
    /// </summary>
    private readonly string oldDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
    /// <summary>
    /// A GUID in "N" format has no hyphens, so each test instance gets its own directory name and
    /// save files from other runs are not seen.
    /// </summary>
    private readonly string saveDir = Path.Combine(Path.GetTempPath(), "login-" + Guid.NewGuid().ToString("N"));

    public LoginTests()
    {
        // Set before Host.Start so that whatever the game saves during the test is written under
        // saveDir.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", saveDir);
        // Both are statics that outlive the test instance; setting them to null stops an earlier
        // test's history or helper from being reused.
        Forget(typeof(LoginHistory), "instance");
        Forget(typeof(PlatformFactory), "platformHelper");
        Host.Start();
    }

    public void Dispose()
    {
        // PlatType is static, and several tests change it, so it goes back to mgd before the next
        // test builds a helper.
        PlatformHelper.PlatType = PlatformType.mgd;
        // Cleared after PlatType is restored, so the next getPlatformHelper call does not hand
        // back a helper built for another type.
        Forget(typeof(PlatformFactory), "platformHelper");
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", oldDir);
        // A test may end before anything is saved, so the directory is only deleted if it exists.
        if (Directory.Exists(saveDir))
        {
            Directory.Delete(saveDir, true);
        }
    }

    /// <summary>Clears a cached static, as a new run of the game starts without it.</summary>
    private static void Forget(Type type, string field)
    {
        // NonPublic|Static finds only a non-public static field. A misspelt name makes GetField
        // return null, and the SetValue call then throws, failing the test in setup.
        type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>What the calls log to standard output, where the SDK stand-in writes.</summary>
    private static string Logged(Action calls)
    {
        TextWriter stdout = Console.Out;
        StringWriter log = new StringWriter();
        // SetOut swaps the writer for the whole process, so output from any code running meanwhile
        // also lands in log.
        Console.SetOut(log);
        try
        {
            calls();
        }
        finally
        {
            // Restored in finally so a throwing call does not leave later tests writing into this
            // StringWriter.
            Console.SetOut(stdout);
        }
        return log.ToString();
    }

    [Fact]
    public void J1_FirstStartShowsTheLoginBoardARandomNicknameAndIcon()
    {
        // LogBoard is expected on a first start; SecondStart_ checks that it is absent once a
        // player has been saved.
        Assert.NotNull(GameObject.Find("LogBoard"));
        // The nickname is generated at random, so it is matched against the word pattern rather
        // than a fixed value.
        Assert.Matches(Nickname, Host.Show());
        // Only girl1 to girl5 pass this pattern.
        Assert.Matches("(?m)^sprite Icon: girl[1-5]$", Host.Show());
    }

    [Fact]
    public void J2_NewNameOpensTheSetupWhoseEnterCreatesAndSavesThePlayer()
    {
        // Longer than the forbidden-word lists, which go up to 20 letters.
        Host.Do("type InputAccount TheQuickBrownFoxJumpsOver");
        // An unknown name leaves the login panel for the setup, which shows a new generated
        // nickname. No User_Tester file exists yet, so only the setup's Enter writes the save.
        Host.Do("click btnEnter");
        Assert.Null(GameObject.Find("PnlLogin"));
        Assert.Matches(Nickname, Host.Show());
        Assert.False(File.Exists(Path.Combine(saveDir, "User_Tester")));

        Host.Do("type InputAccount Tester");
        // The icon is read before Enter so the saved IconName can be compared with what was on
        // screen.
        string icon = GameObject.Find("Icon").GetComponent<UISprite>().spriteName;
        Host.Do("click btnEnter");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // The save read back holds a new player's starting values: 1000 gold, 20 diamonds, two
        // roles with the one under key 2 locked, and fixed sizes for the mission, stage and
        // activity collections.
        UserInfo saved = UserInfo.Load("Tester");
        Assert.Equal("Tester", saved.Account);
        Assert.Equal(icon, saved.IconName);
        Assert.Equal(1000, saved.Gold);
        Assert.Equal(20, saved.Diamond);
        Assert.Equal(2, saved.roles.Count);
        Assert.True(saved.roles[2].locked);
        Assert.Equal(4, saved.userMissions.Count);
        Assert.Equal(2, saved.happyMissionList.Count);
        Assert.Equal(2, saved.stageCompleteInfos.Count);
        // 7 + 11 = 18 entries; the 7 equals the count of activeAmountInfos checked next.
        Assert.Equal(7 + 11, saved.activityMissionList.Count);
        Assert.Equal(7, saved.activeAmountInfos.Count);
        Assert.Empty(saved.decorations);
        Assert.Equal(2, saved.stageMissions.Count);
        // LoginHistory now holds the new account; SecondStart_ relies on this to skip the setup.
        Assert.Equal("Tester", LoginHistory.Instance().GetInfo());
    }

    [Theory]
    [InlineData("", EmptyName)]
    [InlineData(" Bob", EmptyName)]
    [InlineData("SuperAdMin", ForbiddenName)]
    public void NicknameBox_RefusesEmptyLeadingSpaceOrForbiddenNames(string name, string message)
    {
        Host.Do("type InputAccount " + name);
        Host.Do("click btnEnter");
        // Two frames run before LabelBody is read from Show.
        Host.Do("frames 2");
        Assert.Contains("label LabelBody: " + message, Host.Show());
        Assert.Equal("GameStart", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("PnlLogin"));
    }

    [Fact]
    public void NicknameSetup_RefusesAForbiddenNameAndSavesNothing()
    {
        Host.Do("type InputAccount Tester");
        Host.Do("click btnEnter");
        // The first Enter opened the setup, so this forbidden name is refused by the setup's
        // check, and no User_ file may exist afterwards.
        Host.Do("type InputAccount Xgm");
        Host.Do("click btnEnter");
        Host.Do("frames 2");
        Assert.Contains("label LabelBody: " + ForbiddenName, Host.Show());
        Assert.Equal("GameStart", Application.loadedLevelName);
        Assert.Empty(Directory.GetFiles(saveDir, "User_*"));
    }

    [Fact]
    public void NicknameSetup_RefusesATakenNameAndKeepsItsSave()
    {
        Host.Do("type InputAccount Tester");
        Host.Do("click btnEnter");
        Host.Do("type InputAccount Tester");
        Host.Do("click btnEnter");
        // Gold is set to 5, a value a newly made Tester cannot have because it starts at 1000, and
        // then saved.
        GameDataMng.UserInfo.Gold = 5;
        UserInfoUtil.Save();

        // LoginHistory is not cleared here. The new name Other goes to the setup, where the taken
        // name Tester is then tried.
        Host.Start();
        Host.Do("type InputAccount Other");
        Host.Do("click btnEnter");
        Host.Do("type InputAccount Tester");
        Host.Do("click btnEnter");
        Host.Do("frames 2");
        Assert.Contains("label LabelBody: 昵称已存在！换个名字试试。", Host.Show());
        Assert.Equal("GameStart", Application.loadedLevelName);
        // Gold still at 5 shows that the refused setup did not overwrite the existing save.
        Assert.Equal(5, UserInfo.Load("Tester").Gold);
    }

    [Fact]
    public void SecondStart_ShowsTheFirstPlayerAndLogsItInWithoutSetup()
    {
        Host.Do("type InputAccount Tester");
        Host.Do("click btnEnter");
        Host.Do("type InputAccount Tester");
        Host.Do("click btnEnter");
        // ID and icon are kept to prove that the second start logs in the same player instead of
        // creating one.
        int id = GameDataMng.UserInfo.ID;
        string icon = GameDataMng.UserInfo.IconName;

        // Only the history is cleared, so the account shown after restart has to come from what
        // was saved rather than from memory.
        Forget(typeof(LoginHistory), "instance");
        Host.Start();
        Assert.Null(GameObject.Find("LogBoard"));
        Assert.Equal("Tester", GameObject.Find("InputAccount").GetComponent<UIInput>().value);
        Assert.Equal(icon, GameObject.Find("Icon").GetComponent<UISprite>().spriteName);
        Host.Do("click btnEnter");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(id, GameDataMng.UserInfo.ID);
    }

    [Fact]
    public void J3_DiceRollsANewIconAndNicknameThenTheIconButtonRollsIcons()
    {
        UISprite icon = GameObject.Find("Icon").GetComponent<UISprite>();
        string shown = icon.spriteName;
        Host.Do("click BtnIcon");
        // Before any name is typed, BtnIcon leaves the shown icon as it is.
        Assert.Equal(shown, icon.spriteName);

        Host.Do("type InputAccount Typed");
        // The dice replaces the typed text with a new generated nickname.
        Host.Do("click btnDice");
        Assert.Matches(Nickname, Host.Show());
        foreach (string button in new[] { "btnDice", "BtnIcon" })
        {
            for (int i = 0; i < 10; i++)
            {
                string last = icon.spriteName;
                Host.Do("click " + button);
                Assert.Matches("^girl[1-5]$", icon.spriteName);
                // Ten clicks on each button each give a girl icon different from the one just
                // shown, so a roll never repeats the current icon.
                Assert.NotEqual(last, icon.spriteName);
            }
        }
    }

    [Fact]
    public void J4_LoginPanelLogsInTheTypedAccountAndRegisterHandsANewOneToLogin()
    {
        // Tester is created first so the login panel has an existing account to log in later.
        Host.Do("type InputAccount Tester");
        Host.Do("click btnEnter");
        Host.Do("type InputAccount Tester");
        Host.Do("click btnEnter");

        Host.Start();
        Host.Do("type LInputAccount Newbie");
        Host.Do("type LInputPassword secret");
        // Registering Newbie closes the login panel but stays on GameStart; the nickname setup's
        // Enter below completes the new player.
        Host.Do("click LBtnReg");
        Assert.Null(GameObject.Find("PnlLogin"));
        Assert.Equal("GameStart", Application.loadedLevelName);

        Host.Do("type InputAccount Newbie");
        Host.Do("click btnEnter");

        // The login panel's own account is checked, not the nickname box.
        Host.Start();
        Host.Do("type InputAccount  ");
        Host.Do("type LInputAccount SuperAdmin");
        Host.Do("click LBtnLogin");
        Assert.Contains("label LabelBody: " + ForbiddenName, Host.Show());
        Assert.NotNull(GameObject.Find("PnlLogin"));
        // Tester, made through the nickname setup, logs in with no password typed since this
        // start. Newbie, registered with a password, is refused an empty one below.
        Host.Do("type LInputAccount Tester");
        Host.Do("click LBtnLogin");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal("Tester", GameDataMng.UserInfo.Account);

        // A wrong or empty password logs nobody in.
        foreach (string password in new[] { "wrong", "" })
        {
            // Restarted each time so every password is tried on a fresh panel.
            Host.Start();
            Host.Do("type LInputAccount Newbie");
            Host.Do("type LInputPassword " + password);
            Host.Do("click LBtnLogin");
            Assert.Contains("label LabelBody: 密码错误！", Host.Show());
            Assert.Equal("GameStart", Application.loadedLevelName);
        }
        // Without a restart, the same panel then accepts the registered password.
        Host.Do("type LInputPassword secret");
        Host.Do("click LBtnLogin");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal("Newbie", GameDataMng.UserInfo.Account);
    }

    [Fact]
    public void LoginPanel_EmptyAccountShowsTheMessageAndStays()
    {
        Host.Do("click LBtnLogin");
        Assert.Contains("label LabelBody: " + EmptyName, Host.Show());
        Assert.Equal("GameStart", Application.loadedLevelName);
    }

    [Fact]
    public void J5_QuickLoginGoesThroughTheSdkAndLogoutReturnsToGameStart()
    {
        // The helper's initialisation is logged during Host.Start, so the start itself is
        // captured. With the default PlatType mgd, the factory yields an MGDPlatformHelper.
        Assert.Contains("[platHelper] InitSDK", Logged(Host.Start));
        PlatformHelper platform = PlatformFactory.getPlatformHelper();
        Assert.IsType<MGDPlatformHelper>(platform);

        // Quick login calls the helper's Login. The helper then reports logged in with a SID
        // beginning "session-", and the login panel closes so the nickname setup can finish.
        Assert.Contains("[platHelper] Login", Logged(() => Host.Do("click LBtnQuickLogin")));
        Assert.True(platform.IsLogin());
        Assert.StartsWith("session-", platform.GetSID());
        Assert.Null(GameObject.Find("PnlLogin"));
        Host.Do("type InputAccount Quick");
        Host.Do("click btnEnter");
        Assert.Equal("MainMenu", Application.loadedLevelName);

        string log = Logged(() =>
        {
            // These helper calls are made directly rather than through the UI, and each is
            // expected to log its name and arguments.
            platform.EnterUserCenter();
            platform.SetExtraInfo(3, "lv5");
            platform.Logout();
        });
        Assert.Contains("[platHelper] EnterUserCenter", log);
        Assert.Contains("[platHelper] SetExtraInfo 3 lv5", log);
        // The return to GameStart after Logout is only seen once a frame has run.
        Host.Do("frames 1");
        Assert.Equal("GameStart", Application.loadedLevelName);
        Assert.False(platform.IsLogin());
    }

    [Fact]
    public void QuickLogin_OnShouGuiOpensTheSetupWithoutTheSdk()
    {
        // Changed before Host.Start so the helper built during start is the ShouGui one; Dispose
        // sets mgd back.
        PlatformHelper.PlatType = PlatformType.ShouGui;
        Host.Start();
        // On this platform, quick login skips the helper's Login and opens the setup directly,
        // whose btnEnter is present.
        Assert.DoesNotContain("[platHelper] Login", Logged(() => Host.Do("click LBtnQuickLogin")));
        Assert.Null(GameObject.Find("PnlLogin"));
        Assert.NotNull(GameObject.Find("btnEnter"));
    }

    [Fact]
    public void PlatformFactory_PicksTheHelperOfPlatType()
    {
        PlatformHelper.PlatType = PlatformType.eg;
        // The cached helper is cleared after each PlatType change so getPlatformHelper builds one
        // for the new type.
        Forget(typeof(PlatformFactory), "platformHelper");
        Assert.IsType<EGPlatformHelper>(PlatformFactory.getPlatformHelper());
        PlatformHelper.PlatType = PlatformType.wogame;
        Forget(typeof(PlatformFactory), "platformHelper");
        Assert.IsType<WOGAMEPlatformHelper>(PlatformFactory.getPlatformHelper());
    }

    [Fact]
    public void CheckUpdate_OffersTheDownloadOnlyForAVersionAboveTheApp()
    {
        PlatformHelper platform = PlatformFactory.getPlatformHelper();
        // A version of 1.0 is not above the app's own, so no message box (LabelBody) appears.
        platform.SetUpdateInfo(1.0f, "http://example.com/old.apk");
        platform.CheckUpdate();
        Assert.Null(GameObject.Find("LabelBody"));

        platform.SetUpdateInfo(1.1f, "http://example.com/new.apk");
        platform.CheckUpdate();
        Assert.Contains("发现新版本", Host.Show());
        Host.Do("click ButtonOK");
        // OK on the newer offer records exactly one opened URL, the one given with 1.1.
        Assert.Equal(new[] { "http://example.com/new.apk" }, Application.OpenedURLs);
    }

    [Theory]
    [InlineData(typeof(TencentStoreHelper), "2")]
    [InlineData(typeof(WGStoreHelper), "2")]
    [InlineData(typeof(YJStoreHelper), "2")]
    [InlineData(typeof(ZYStoreHelper), "2")]
    [InlineData(typeof(WOGAMEStoreHelper), "6")]
    public void J6_StoreBuyReachesTheSdkUnpaidAndThePaidMessageCreditsTheProduct(Type type, string paid)
    {
        GameDataMng.UserInfo = new UserInfo("Buyer");
        // Each store helper is built through its parameterless constructor. The paid argument
        // differs by store: "2" for most, and "6" for the wogame one, which reads it as a price as
        // the next test shows.
        StoreHelper store = (StoreHelper)Activator.CreateInstance(type);
        store.Init();
        Assert.Contains("[platHelper] Buy order=", Logged(() => store.Buy("6")));
        // Still the starting 20: Buy alone logs an order but credits nothing before the paid
        // message.
        Assert.Equal(20, GameDataMng.UserInfo.Diamond);

        store.OnSucceed(paid);
        // Read back from disk, so OnSucceed both credits 60 diamonds (20 to 80) and saves.
        Assert.Equal(80, UserInfo.Load("Buyer").Diamond);
    }

    [Fact]
    public void WogameStore_MapsAPriceToItsProductOrTenDiamondsAYuanAboveTheCheapest()
    {
        GameDataMng.UserInfo = new UserInfo("Buyer");
        WOGAMEStoreHelper store = new WOGAMEStoreHelper();
        store.OnSucceed("98");
        // 98 is a listed price and gives 1100 diamonds.
        Assert.Equal(20 + 1100, GameDataMng.UserInfo.Diamond);
        store.OnSucceed("7");
        // 7 has no product of its own and is above the cheapest price, so it is credited at ten
        // diamonds a yuan: 70.
        Assert.Equal(20 + 1100 + 70, GameDataMng.UserInfo.Diamond);
    }
}
