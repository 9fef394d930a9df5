/*
 * Exercises the MainMenu screens — attendance, common bar, activity, rank rewards, treasure draws,
 * character, role upgrade and stage preparation — through Host. It checks the Show text, the live
 * GameDataMng.UserInfo and the copy saved on disk. Most tests create a player with ReachMainMenu,
 * which also keeps that UserInfo in user so a test can change gold, scores or times before opening
 * a screen. GameRuntimeData selections are statics, so they are reset around each test, and saves
 * go to a new temporary GAME_DATA_DIR. Shown filters Show's lines down to the values of one key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The MainMenu screens (J7–J12) and the common bar through the host, and their rules.</summary>
public class MenuTests : IDisposable
{
    private readonly string oldDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
    private readonly string saveDir = Path.Combine(Path.GetTempPath(), "menu-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Set by ReachMainMenu, or directly in TreasureDraw_; screens opened afterwards show the
    /// changes made through it.
    /// </summary>
    private UserInfo user;

    public MenuTests()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", saveDir);
        // Role 1, finite stage 1 and the finite-energy flag are statics, set here so a selection
        // made in one test does not carry into the next.
        GameRuntimeData.currentSelectPeople = 1;
        GameRuntimeData.stageIDFinite = 1;
        GameRuntimeData.showEnergyFinite = false;
    }

    public void Dispose()
    {
        GameRuntimeData.currentSelectPeople = 1;
        GameRuntimeData.stageIDFinite = 1;
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", oldDir);
        if (Directory.Exists(saveDir))
        {
            Directory.Delete(saveDir, true);
        }
    }

    /// <summary>Creates a new player from the login scene, as a player would; returns its account.</summary>
    private string ReachMainMenu()
    {
        Host.Start();
        Host.Do("type InputAccount Tester");
        // The first Enter leaves the login panel for the setup with Tester. The second creates and
        // saves the player and loads MainMenu, and two frames run before the menu is read.
        Host.Do("click btnEnter");
        Host.Do("click btnEnter");
        Host.Do("frames 2");
        user = GameDataMng.UserInfo;
        return user.Account;
    }

    /// <summary>The values of the "show" lines for key, e.g. "label LabelGold".</summary>
    private static List<string> Shown(string key)
    {
        // Each Show line is "key: value". Lines starting with key plus ": " are kept and their
        // first key.Length + 2 characters cut, so "label LabelGold: 1234" gives "1234". Order
        // follows Show, and an absent key gives an empty list.
        return Host.Show().Split('\n').Where(l => l.StartsWith(key + ": ")).Select(l => l.Substring(key.Length + 2)).ToList();
    }

    [Fact]
    public void Attendance_SignInGivesTodaysRewardResetsDailiesAndReopensTicked()
    {
        string account = ReachMainMenu();
        // A new player who has not signed in today lands on attendance, whose seven days list
        // these rewards in order.
        Assert.Equal(new[] { "StateAttendance(Clone)" }, Shown("screen"));
        Assert.Equal(new[] { "x200", "x300", "x1", "x500", "x2", "x800", "x10" }, Shown("label number"));
        Assert.Equal(new[] { "gold", "gold", "revive", "gold", "shield", "gold", "diamond" }, Shown("sprite image"));
        // Daily state is dirtied first (a mission completion, a listed mission, a finish count and
        // zero treasure times) so that the reset made by sign-in can be seen.
        user.userMissions[1].Completion = 2;
        user.missionList.Add(1);
        user.missionFinishNumber = 1;
        user.normalTreasureTimes = 0;

        Host.Do("click ButtonSignin");
        // Day 1 gives 200 gold: 1000 + 200 = 1200, and it is saved at once, as the Load below
        // shows.
        Assert.Equal(1200, user.Gold);
        Assert.All(user.userMissions.Values, m => Assert.Equal(0, m.Completion));
        Assert.Empty(user.missionList);
        Assert.Equal(0, user.missionFinishNumber);
        Assert.Equal(3, user.normalTreasureTimes);
        Assert.Equal(1200, UserInfo.Load(account).Gold);
        // After signing, one Count label shows today's reward, the sign button is gone and day 1's
        // flag is ticked.
        Assert.Equal(new[] { "x200" }, Shown("label Count"));
        Assert.Null(GameObject.Find("ButtonSignin"));
        Assert.True(GameObject.Find("Day1").transform.Find("flag").gameObject.activeSelf);

        Host.Do("click ButtonClose");
        Assert.Equal(new[] { "StateMainMenu(Clone)" }, Shown("screen"));
        Assert.Empty(Shown("label Count"));
        // Signed today: the menu opens on the main menu; attendance's go-on button leads there.
        Host.Do("load MainMenu");
        Host.Do("frames 1");
        Assert.Equal(new[] { "StateMainMenu(Clone)" }, Shown("screen"));
        Host.Do("open StateAttendance");
        Host.Do("click ButtonAll");
        Assert.Equal(new[] { "StateMainMenu(Clone)" }, Shown("screen"));
    }

    [Fact]
    public void Attendance_DayOneFollowsTheSeventh()
    {
        ReachMainMenu();
        // on(day, child) reports whether that day's Select (the day to sign) or flag (a signed
        // day) object is active.
        Func<int, string, bool> on = (day, child) => GameObject.Find("Day" + day).transform.Find(child).gameObject.activeSelf;
        user.SignInDays = 6;
        // Six days signed and a last login 86400 seconds (one day) ago put day 7 up for signing.
        user.LastLoginTime = ServerTime.CurrentSecond - 86400;
        Host.Do("open StateAttendance");
        Assert.True(on(7, "Select"));
        Assert.True(on(6, "flag"));
        Host.Do("click ButtonSignin");
        // Day 7 gives 10 diamonds (20 to 30) and resets SignInDays to 0, so the next sign-in
        // starts over at day 1.
        Assert.Equal(30, user.Diamond);
        Assert.Equal(0, user.SignInDays);
        Assert.True(on(7, "flag"));

        // Another day back puts day 1 up for signing with its flag clear; its 200 gold brings gold
        // to 1200.
        user.LastLoginTime = ServerTime.CurrentSecond - 86400;
        Host.Do("open StateAttendance");
        Assert.True(on(1, "Select"));
        Assert.False(on(1, "flag"));
        Assert.False(on(7, "Select"));
        Host.Do("click ButtonSignin");
        Assert.Equal(1200, user.Gold);
    }

    [Fact]
    public void CommonBar_ShowsGoldDiamondsAndEnergyAndHidesOnRank()
    {
        ReachMainMenu();
        user.Gold = 1234;
        user.Diamond = 56;
        // The bar reads these values from user when the screen opens; a last energy time 3300
        // seconds back must read as 5.
        user.LastEnergyTime = ServerTime.CurrentSecond - 3300;
        Host.Do("open StateActivity");
        Assert.Equal(new[] { "1234" }, Shown("label LabelGold"));
        Assert.Equal(new[] { "56" }, Shown("label LabelDiamond"));
        Assert.Equal(new[] { "5" }, Shown("label LabelEnergy"));
        Host.Do("open StateRank");
        // The rank screen has no Common object at all.
        Assert.Null(GameObject.Find("Common"));
    }

    [Fact]
    public void Activity_CentringATabFillsItsMissionsAndMovesThePoint()
    {
        ReachMainMenu();
        Host.Do("open StateActivity");
        Host.Do("frames 2");
        Assert.Equal(new[] { "完成1次关卡", "完成3次关卡", "完成10次关卡" }, Shown("label LabelContent"));
        Assert.NotNull(GameObject.Find("Point1"));

        // Clicking Title4 centres tab 4, which replaces the mission labels and moves the page
        // point from Point1 to Point4.
        Host.Do("click Title4");
        Host.Do("frames 1");
        Assert.Equal(new[] { "滑轨10次", "滑轨50次" }, Shown("label LabelContent"));
        Assert.NotNull(GameObject.Find("Point4"));
        Assert.Null(GameObject.Find("Point1"));
        Host.Do("click ReturnButton");
        Assert.Equal(new[] { "StateHomePage(Clone)" }, Shown("screen"));
    }

    [Fact]
    public void Rank_ListsThePlayerAmongTheServerAndItsRewardDrawsPlaysAndClears()
    {
        string account = ReachMainMenu();
        user.score = 60000;
        // isChangeScore lets the reward be claimed; claiming clears it and saves, as checked after
        // RewardBtn.
        user.isChangeScore = true;
        Host.Do("open StateRank");
        // Eleven server scores in descending order with the player's 60000 placed fifth, between
        // 61000 and 52300, then the player's row repeated at the end: 12 rows.
        Assert.Equal(new[] { "98000", "86500", "74200", "61000", "60000", "52300", "40100", "31800", "22500", "12000", "5000", "60000" }, Shown("label LabelScore"));
        Assert.Equal(new[] { "changelabel1" }, Shown("sprite Office"));
        // Switching to Lab moves the selected sprite from Office to Lab while the list keeps its
        // 12 rows.
        Host.Do("click Lab");
        Assert.Equal(new[] { "changelabel1" }, Shown("sprite Lab"));
        Assert.Equal(new[] { "changelabel" }, Shown("sprite Office"));
        Assert.Equal(12, Shown("label LabelScore").Count);

        Host.Do("click RewardBtn");
        // The effects of the bars ranked 1 to 3 are hidden while the chest plays.
        Assert.Equal(3, GameObject.Find("Grid").transform.Cast<Transform>().Count(bar => !bar.Find("Plane_1-1").gameObject.activeSelf));
        Assert.False(UserInfo.Load(account).isChangeScore);
        List<string> names = GameRuntimeData.uiNameList.ToList();
        // Rank 5 falls in the range that draws two items (see the theory below).
        Assert.Equal(2, names.Count);
        // The totals are computed from the names drawn: each adds 500 gold, 10 diamonds, or one of
        // item 3 or item 4, depending on the name.
        Assert.Equal(1000 + 500 * names.Count(n => n == "金币"), user.Gold);
        Assert.Equal(20 + 10 * names.Count(n => n == "钻石"), user.Diamond);
        Assert.Equal(names.Count(n => n == "复活币"), user.items.GetValueOrDefault(3));
        Assert.Equal(names.Count(n => n == "护盾"), user.items.GetValueOrDefault(4));
        Host.Do("frames 30");
        Host.Do("click buttonAll");  // not clickable until the items have flown in
        // After ninety more frames, the popup lists the drawn names, the amounts as "X n" and the
        // sprites, in draw order.
        Host.Do("frames 90");
        Assert.Equal(names, Shown("label Name"));
        Assert.Equal(GameRuntimeData.uiPropAmountList.Select(n => "X " + n), Shown("label Info"));
        Assert.Equal(GameRuntimeData.uiSpriteNameList, Shown("sprite Test1(Clone)"));

        // The second click closes the popup and its button.
        Host.Do("click buttonAll");
        Assert.Empty(Shown("label Name"));
        Assert.Null(GameObject.Find("buttonAll"));
        Host.Do("click BtnReturn");
        Assert.Equal(new[] { "StateHomePage(Clone)" }, Shown("screen"));
    }

    [Fact]
    public void Rank_DrawnDecorationsShowTheirPanelAndLeadToTheDecorationScreen()
    {
        ReachMainMenu();
        user.score = 99000;
        // Clears the draw lists so decorationID holds only what this test draws.
        GameDataMng.GameInfo.ClearAllUIList();
        Host.Do("open StateRank");
        // Rank 1 draws three from 1003, 40% decorations: retried until one comes.
        for (int i = 0; i < 12 && GameRuntimeData.decorationID.Count == 0; i++)
        {
            // The first pass only runs a frame. Later passes close the previous popup first, and
            // isChangeScore is set again so the reward can be claimed once more.
            Host.Do(i == 0 ? "frames 1" : "click buttonAll");
            user.isChangeScore = true;
            Host.Do("click Office");
            Host.Do("click RewardBtn");
            Host.Do("frames 120");
        }
        List<int> ids = GameRuntimeData.decorationID.ToList();
        Assert.NotEmpty(ids);
        Host.Do("click buttonAll");
        // Each id gives its name label, 301 one name and any other id the other, and a sprite
        // named "decoration" plus the id.
        Assert.Equal(ids.Select(id => id == 301 ? "幸运星" : "荣耀之翼"), Shown("label name"));
        Assert.Equal(ids.Select(id => "decoration" + id), Shown("sprite Sprite"));
        Host.Do("click ToStateDecoration");
        Assert.Equal(new[] { "StateDecoration(Clone)" }, Shown("screen"));
    }

    [Theory]
    [InlineData(98000, 1, 3)]  // a tie ranks the player ahead
    [InlineData(74200, 3, 3)]
    [InlineData(74199, 4, 2)]
    [InlineData(5000, 10, 2)]
    [InlineData(4999, 11, 1)]
    public void Rank_PlacesByScoreAndTheRewardFollowsTheRankRange(int score, int rank, int draws)
    {
        string account = ReachMainMenu();
        user.score = score;
        user.isChangeScore = true;
        Host.Do("open StateRank");
        // Rows 1 to 11 are numbered in order, and the twelfth repeats the player's rank; the
        // player's name sits in row rank.
        Assert.Equal(Enumerable.Range(1, 11).Append(rank).Select(r => r.ToString()), Shown("label LabelRank"));
        Assert.Equal(account, Shown("label LabelName")[rank - 1]);
        Host.Do("click RewardBtn");
        Assert.Equal(rank, user.rank);
        Assert.Equal(draws, GameRuntimeData.uiNameList.Count);
    }

    [Fact]
    public void TreasureDraw_FollowsTheWeightsAndGrantsEachItem()
    {
        user = GameDataMng.UserInfo = new UserInfo("tester");
        GameDataMng.GameInfo.ClearAllUIList();
        // Weights 0 for item 1 and 10 for item 4 over three draws give three of item 4 and leave
        // gold at 1000, so a zero weight is not drawn.
        GameDataMng.GameInfo.SetTreasureContents(10, new Dictionary<int, int> { { 1, 0 }, { 4, 10 } }, 3);
        Assert.Equal(1000, user.Gold);
        Assert.Equal(3, user.items[4]);
        Assert.Equal(new[] { "护盾", "护盾", "护盾" }, GameRuntimeData.uiNameList);

        GameDataMng.GameInfo.ClearAllUIList();
        // Decoration 301 drawn twice is listed twice, and its level reaches 2.
        GameDataMng.GameInfo.SetTreasureContents(1, new Dictionary<int, int> { { 301, 1 } }, 2);
        Assert.Equal(new[] { 301, 301 }, GameRuntimeData.decorationID);
        Assert.Equal(2, user.decorations[301].Level);

        GameDataMng.GameInfo.ClearAllUIList();
        GameDataMng.GameInfo.SetTreasureContents(100, new Dictionary<int, int> { { 2, 90 }, { 3, 10 } }, 300);
        int diamonds = GameRuntimeData.uiNameList.Count(n => n == "钻石");
        Assert.InRange(diamonds, 240, 295);  // 270 expected; an even draw would give 150
        // Each diamond drawn credits 10, and every other draw is item 3, so the two counts add up
        // to 300.
        Assert.Equal(20 + 10 * diamonds, user.Diamond);
        Assert.Equal(300 - diamonds, user.items[3]);
    }

    [Fact]
    public void Character_ShowsTheSelectedRoleOpensUpgradeAndReturns()
    {
        ReachMainMenu();
        // Selecting role 2 fills the character labels with that role's name and values.
        GameRuntimeData.currentSelectPeople = 2;
        Host.Do("open StateCharacter");
        Assert.Equal(new[] { "名字 小秋", "生命值：4", "护甲值：5" }, Shown("label Label"));
        Host.Do("click Button - Return");
        // Return leads to attendance, the screen this run of the menu opened on.
        Assert.Equal(new[] { "StateAttendance(Clone)" }, Shown("screen"));

        Host.Do("open StateCharacter");
        Host.Do("click Button - Upgrade");
        Assert.Equal(new[] { "小秋" }, Shown("label LabelRoleName"));
    }

    [Fact]
    public void RoleUpgrade_GoldLevelsUpSpendsAndSavesElseShowsTheShortage()
    {
        string account = ReachMainMenu();
        Host.Do("open StateCharacter");
        Host.Do("click Button - Upgrade");
        Assert.Equal(new[] { "LV1" }, Shown("label LabelCurrentLevel"));
        Assert.Equal(new[] { "/5" }, Shown("label LabelMaxLevel"));
        Assert.Equal(new[] { "3", "10", "0%", "0.0%" }, Shown("label LabelOld"));
        // The bar shows 3 of 7 as a fraction, compared to four decimal places.
        Assert.Equal(3f / 7f, GameObject.Find("Progress Bar1").GetComponent<UISlider>().value, 4);
        // The level 1 upgrade costs 100 gold, shown as the first Label.
        Assert.Equal(new[] { "100", "50" }, Shown("label Label"));
        Assert.Equal(new[] { "gold" }, Shown("sprite Sprite"));

        Host.Do("click ButtonUpgrade");
        // Upgrading spends 100 (1000 to 900), raises the next price to 200, refreshes the gold
        // label and saves the new level.
        Assert.Equal(900, user.Gold);
        Assert.Equal(new[] { "LV2" }, Shown("label LabelCurrentLevel"));
        Assert.Equal(new[] { "200", "50" }, Shown("label Label"));
        Assert.Equal(new[] { "900" }, Shown("label LabelGold"));
        Assert.Equal(2, UserInfo.Load(account).roles[1].Level);

        // 199 is one short of the level 2 price, so the upgrade shows the shortage message and
        // changes neither level nor gold.
        user.Gold = 199;
        Host.Do("click ButtonUpgrade");
        Assert.Equal(new[] { "金币不足" }, Shown("label LabelBody"));
        Assert.Equal(2, user.roles[1].Level);
        Assert.Equal(199, user.Gold);
        Host.Do("click ButtonReturn");
        Assert.Equal(new[] { "StateAttendance(Clone)" }, Shown("screen"));
    }

    [Theory]
    [InlineData(4, 10, "ButtonUpgrade", 5, 0, "", "StateCharacter")]
    [InlineData(4, 9, "ButtonUpgrade", 4, 9, "钻石不足", "StateCharacter")]
    [InlineData(1, 50, "ButtonMAX", 5, 0, "", "StateCharacter")]  // MAX: all the levels at once
    [InlineData(1, 49, "ButtonMAX", 1, 49, "", "StateCharge")]
    public void RoleUpgrade_DiamondPricesAndMaxLevel(int level, int diamond, string button, int levelAfter, int diamondAfter, string message, string screen)
    {
        string account = ReachMainMenu();
        user.roles[1].Level = level;
        user.Diamond = diamond;
        // Saved first so the Load checks compare against these prepared values and not the new
        // player's defaults.
        UserInfoUtil.Save();
        Host.Do("open StateCharacter");
        Host.Do("click Button - Upgrade");
        Host.Do("click " + button);
        Assert.Equal(levelAfter, user.roles[1].Level);
        Assert.Equal(diamondAfter, user.Diamond);
        Assert.Equal(levelAfter, UserInfo.Load(account).roles[1].Level);
        Assert.Equal(diamondAfter, UserInfo.Load(account).Diamond);
        Assert.Equal(message, string.Concat(Shown("label LabelBody")));
        Assert.Equal(screen + "(Clone)", Shown("screen")[0]);
        // SpriteMAX exists only once level 5 is reached.
        Assert.Equal(levelAfter == 5, GameObject.Find("SpriteMAX") != null);
    }

    [Fact]
    public void StagePrepare_ShowsTheGoalsGuidesAndEnteringSpendsFiniteEnergy()
    {
        string account = ReachMainMenu();
        GameRuntimeData.stageIDFinite = 2;
        Host.Do("open StagePrepare");
        Assert.Equal(new[] { "第2关" }, Shown("label Stage"));
        Assert.Equal(new[] { "收集100金币", "收集300金币", "收集600金币" }, Shown("label Condition"));
        Assert.Equal(new[] { "金币X300", "护盾X1", "钻石X10" }, Shown("label RewardContent"));
        Assert.Equal(new[] { "gold_frame", "shield_frame", "diamond_frame" }, Shown("sprite Spriteencouragement"));
        // Star s shows 4 - s sprites: three for the first goal down to one for the third.
        Assert.Equal(new[] { 3, 2, 1 }, new[] { 1, 2, 3 }.Select(s => Shown("sprite SpriteStar" + s).Count));
        Assert.Equal(new[] { "5" }, Shown("label LabelEnergy"));
        // For a new player, the guide pointer sits on the IntoGame button.
        Assert.Equal(GameObject.Find("IntoGame").transform.position, GameObject.Find("Pointer").transform.position);

        Host.Do("click IntoGame");
        // Entering spends one finite energy (5 to 4) and saves it, counts one completion on
        // mission 1, and loads ShootLevel_2_1.
        Assert.Equal(4, user.energyFinite);
        Assert.Equal(4, UserInfo.Load(account).energyFinite);
        Assert.Equal(1, user.userMissions[1].Completion);
        Assert.Equal("ShootLevel_2_1", Application.loadedLevelName);
    }

    [Fact]
    public void StagePrepare_WithoutEnergyOpensTheEnergyPanelAndReturnLeavesFiniteEnergy()
    {
        ReachMainMenu();
        user.energyFinite = 0;
        Host.Do("open StagePrepare");
        Assert.NotNull(GameObject.Find("Pointer"));
        // With no finite energy, entering opens the energy panel instead. It spends nothing and
        // records no completion, yet it still ends the guide.
        Host.Do("click IntoGame");
        Assert.NotNull(GameObject.Find("PanelEnergyFinite(Clone)"));
        Assert.Equal(0, user.energyFinite);
        Assert.Equal(0, user.userMissions[1].Completion);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Null(GameObject.Find("Pointer"));  // the guide is finished

        Host.Do("click ButtonReturn");
        Assert.Equal(new[] { "StateChallenge(Clone)" }, Shown("screen"));
        Host.Do("open StateActivity");
        // After returning, the bar on another screen reads 15 rather than the finite count of 0.
        Assert.Equal(new[] { "15" }, Shown("label LabelEnergy"));
    }
}
