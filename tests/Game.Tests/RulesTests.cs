/*
 * xUnit tests for the game rules. Energy regeneration and spending go through EnergyHelper against
 * whichever UserInfo sits in GameDataMng.UserInfo. Other tests cover battle gold and mission
 * counting, revive prices, mission and happy-time data, decoration levels, and Setting and
 * ServerInfo persistence. Tests share static state: GameDataMng.UserInfo,
 * GameRuntimeData.freeRevive and the GAME_DATA_DIR variable, which FreshSaveDir points at a unique
 * temp folder and Dispose restores. Times are set relative to ServerTime.CurrentSecond, so energy
 * is derived from elapsed seconds rather than stored counts.
 */
using System;
using System.IO;
using Xunit;

/// <summary>
/// Energy (one per 600 s, 15 at most, AddtionalEnergy above), battle, missions, decorations, settings, ranks.
/// </summary>
public class RulesTests : IDisposable
{
    /// <summary>
    /// Captured when the instance is built so Dispose can put the variable back; xUnit builds a new
    /// instance for each test, so each test restores its own value.
    /// </summary>
    private readonly string oldDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
    /// <summary>
    /// Stays null unless the test called FreshSaveDir, and Dispose only deletes a folder when it
    /// was set.
    /// </summary>
    private string saveDir;

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", oldDir);
        if (saveDir != null && Directory.Exists(saveDir))
        {
            // The recursive delete also removes whatever Setting.Save or ServerInfo.Save wrote
            // into the folder.
            Directory.Delete(saveDir, true);
        }
    }

    private void FreshSaveDir()
    {
        // A new GUID folder per test means Load and Create find no save left by another test and
        // fall back to defaults.
        saveDir = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", saveDir);
    }

    /// <summary>A new player as StateAccount makes one, whose energy was last full elapsed seconds ago.</summary>
    private static UserInfo NewUser(int elapsed = 9000, int extra = 0)
    {
        UserInfo user = new UserInfo("tester");
        user.SetUserMissions();
        user.SetHappyMissionList();
        // With the default 9000 seconds, 9000 / 600 = 15 cool-downs have passed, so energy starts
        // exactly full.
        user.LastEnergyTime = ServerTime.CurrentSecond - elapsed;
        user.AddtionalEnergy = extra;
        // EnergyHelper and the mission code read the user from this static, so it has to be set
        // before any of their calls.
        GameDataMng.UserInfo = user;
        return user;
    }

    [Fact]
    public void Energy_NewUserIsFullAndUsingOneStartsTheCoolDown()
    {
        // LastEnergyTime is left as the constructor sets it, and the user is still expected to
        // start full with no cool-down.
        GameDataMng.UserInfo = new UserInfo("tester");
        Assert.Equal(15, EnergyHelper.Energy);
        Assert.Equal(0, EnergyHelper.GetCoolDownTime());
        EnergyHelper.UseEnergy();
        Assert.Equal(14, EnergyHelper.Energy);
        // The range allows for the clock ticking one second between the use and the read.
        Assert.InRange(EnergyHelper.GetCoolDownTime(), 599, 600);
    }

    [Theory]
    [InlineData(300, 0, 0)]     // under one cool-down
    [InlineData(3300, 0, 5)]    // below the maximum
    [InlineData(12000, 2, 17)]  // past the maximum: held at 15, plus the extra
    public void Energy_RegainsUpToTheMaximumPlusExtra(int elapsed, int extra, int expected)
    {
        // 300 s is under one cool-down, giving 0; 3300 / 600 = 5 with 300 s left over, giving 5;
        // 12000 / 600 = 20 is held at 15, plus 2 extra makes 17.
        NewUser(elapsed, extra);
        Assert.Equal(expected, EnergyHelper.Energy);
        // Read twice to check that reading Energy does not change the value it reports.
        Assert.Equal(expected, EnergyHelper.Energy);
    }

    [Theory]
    [InlineData(300, 0, 0, 0, 0)]      // none to use: nothing changes
    [InlineData(3300, 0, 600, 0, 4)]   // below the maximum
    [InlineData(9000, 2, 0, 1, 16)]    // extra energy goes first
    [InlineData(9000, 0, 600, 0, 14)]  // full, no extra
    [InlineData(12000, 0, 3600, 0, 14)]  // idle past the maximum: one off the full 15
    public void UseEnergy_TakesExtraFirstThenOneCoolDown(int elapsed, int extra, int shift, int extraAfter, int energyAfter)
    {
        UserInfo user = NewUser(elapsed, extra);
        int last = user.LastEnergyTime;
        // At 3300 s, using one moves LastEnergyTime forward 600, leaving 2700 s, so 4. At 12000 s
        // the shift is 3600, leaving 8400 s, or 14 periods, so the idle surplus is dropped along
        // with the one used. With extra energy only the extra falls and the time stays put.
        Assert.Equal(energyAfter, EnergyHelper.UseEnergy());
        Assert.Equal(last + shift, user.LastEnergyTime);
        Assert.Equal(extraAfter, user.AddtionalEnergy);
        Assert.Equal(energyAfter, EnergyHelper.Energy);
    }

    [Theory]
    [InlineData(9000, 1, 3, 19, 4)]  // at the maximum: all goes to the extra
    [InlineData(8400, 0, 5, 19, 4)]  // 14 + 5: the part past 15 goes to the extra
    [InlineData(3300, 0, 3, 8, 0)]   // below the maximum
    [InlineData(-900, 0, 3, 0, 0)]   // last time ahead of the clock: reset to empty
    public void AddEnergy_KeepsWhatPassesTheMaximumAsExtra(int elapsed, int extra, int amount, int energyAfter, int extraAfter)
    {
        UserInfo user = NewUser(elapsed, extra);
        // At 8400 s the energy is 14, and 14 + 5 = 19 leaves 15 regenerated plus 4 extra. At 9000
        // s (full) with 1 extra, the 3 added all join the extra: 15 + 4 = 19.
        Assert.Equal(energyAfter, EnergyHelper.AddEnergy(amount));
        Assert.Equal(extraAfter, user.AddtionalEnergy);
        Assert.Equal(energyAfter, EnergyHelper.Energy);
    }

    [Theory]
    [InlineData(8400, 5, 19, 4)]  // 14 + 5: the part past 15 goes to the extra
    [InlineData(3300, 3, 8, 0)]
    public void AddEnergyInActivity_KeepsWhatPassesTheMaximumAsExtra(int elapsed, int amount, int expected, int extraAfter)
    {
        UserInfo user = NewUser(elapsed);
        // Expected to follow the same overflow rule as AddEnergy: 14 + 5 gives 15 plus 4 extra,
        // and 5 + 3 stays below the maximum.
        Assert.Equal(expected, EnergyHelper.AddEnergyInActivity(amount));
        Assert.Equal(extraAfter, user.AddtionalEnergy);
        Assert.Equal(expected, EnergyHelper.Energy);
    }

    [Fact]
    public void Battle_CountsGoldAndTheMissionOfItsConditionUpToTheTarget()
    {
        BattleInfo battle = new BattleInfo();
        battle.AddGold(120);
        battle.AddGold(30);
        Assert.Equal(150, battle.Gold);
        // A count for another condition is ignored. A count for the mission's condition returns
        // true once the target is reached, and the reported count stops at the target: 3 + 4 shows
        // 5.
        battle.AddMission(4);  // Rail x5
        Assert.False(battle.AddMissionCnt("Jump", 3));
        Assert.False(battle.AddMissionCnt("Rail", 3));
        Assert.Equal(3, battle.GetMissionCnt());
        Assert.True(battle.HasMission());
        Assert.True(battle.AddMissionCnt("Rail", 4));
        Assert.Equal(5, battle.GetMissionCnt());
        Assert.False(battle.HasMission());
    }

    [Theory]
    [InlineData(3, false, 1)]
    [InlineData(2, false, 5)]
    [InlineData(1, false, 20)]
    [InlineData(3, true, 0)]
    public void RevivePrice_StepsWithEachRevive(int reviveTime, bool free, int expected)
    {
        // The flag is static, so it is reset before asserting to keep a failed assertion from
        // leaving revives free for other tests.
        GameRuntimeData.freeRevive = free;
        // Price rises as ReviveTime falls: 3 gives 1, 2 gives 5, 1 gives 20, and freeRevive makes
        // it 0.
        BattleInfo battle = new BattleInfo() { ReviveTime = reviveTime };
        int price = battle.GetRevivePrice();
        GameRuntimeData.freeRevive = false;
        Assert.Equal(expected, price);
    }

    [Fact]
    public void Mission_ReadsItsConfigFromTheMissionDocument()
    {
        UserInfo user = NewUser();
        MissionInfo mission = user.userMissions[4];
        // Completed 600 s ago against a total cool-down of 3600, so about 3000 s remain; the range
        // covers a clock tick.
        mission.Complete(ServerTime.CurrentSecond - 600);
        Assert.Equal(4, mission.ID);
        Assert.Equal("Rail", mission.GetCondition());
        Assert.Equal(5, mission.GetTarget());
        Assert.Equal("滑轨5次", mission.GetDesc());
        Assert.Equal(3600, mission.GetTotalCd());
        Assert.InRange(mission.GetCD(), 2999, 3000);
        Assert.Equal("gold", user.userMissions[3].GetIcon2());
    }

    [Theory]
    [InlineData(1, 0, 0, 1, 0)]  // daily, completed today: held
    [InlineData(1, 2, 0, 1, 1)]  // daily, completed two days ago: counts
    [InlineData(4, 0, 0, 1, 1)]  // type 0 counts although completed today
    [InlineData(1, 2, 2, 5, 3)]  // capped at the target (3)
    public void MissionAddCount_IsCappedAndHeldForADailyDoneToday(int id, int daysAgo, int start, int add, int expected)
    {
        MissionInfo mission = NewUser().userMissions[id];
        // daysAgo × 86400 moves completion back whole days. Starting at 2, adding 5 would give 7
        // but is capped at the target of 3.
        mission.Complete(ServerTime.CurrentSecond - daysAgo * 86400);
        mission.Completion = start;
        mission.AddCount(add);
        Assert.Equal(expected, mission.Completion);
    }

    [Fact]
    public void HappyTime_ReadsItsData()
    {
        HappyTimeInfo info = NewUser().happyMissionList[2];
        Assert.Equal(30, info.GetTarget());
        Assert.Equal("跳跃30次", info.GetDesc());
        Assert.Equal("复活币X1", info.GetRewardContent());
        Assert.Equal(1, info.GetRewardDic()[3]);
    }

    [Fact]
    public void Decoration_LevelsUpToTheMaxWithEachLevelsValues()
    {
        // At level 1, decoration 302 gives 800 and needs 3 fragments; level 2 doubles both to 1600
        // and 6. Level 3 is the maximum, where GetAddedNum reports 0.
        DecorationInfo info = DecorationInfo.Create(302);
        Assert.False(info.isfragment);
        Assert.Equal(20, info.fragmentNum);
        Assert.Equal(1, info.Level);
        Assert.Equal(800, info.GetAddedNum());
        Assert.Equal(3, info.GetUpgradeFragment());
        Assert.Equal(2, info.GetAddAttributeID1());
        Assert.Equal(1f, info.GetAddAttributeAddtion2());
        info.AddOneLevel();
        Assert.False(info.IsMaxLevel());
        Assert.Equal(1600, info.GetAddedNum());
        Assert.Equal(6, info.GetUpgradeFragment());
        Assert.Equal(4f, info.GetAddAttributeAddtion1());
        info.AddOneLevel();
        info.AddOneLevel();
        Assert.Equal(3, info.Level);
        Assert.True(info.IsMaxLevel());
        Assert.Equal(0, info.GetAddedNum());

        // An ID absent from the decoration data keeps its level when AddOneLevel is called.
        DecorationInfo unlisted = new DecorationInfo() { ID = 999, Level = 1 };
        unlisted.AddOneLevel();
        Assert.Equal(1, unlisted.Level);
    }

    [Fact]
    public void Setting_LoadsDefaultsAndKeepsChangesThroughSave()
    {
        FreshSaveDir();
        Setting setting = Setting.Load();
        Assert.Equal(0.5f, setting.xRate);
        Assert.Equal(0.65f, setting.yRate);
        Assert.True(setting.IsAudioEnable());
        Assert.True(setting.IsMusicEnable());
        Assert.True(setting.IsAutoLogin());
        setting.SetRate(0.2f, 0.3f);
        setting.SetAudio(false);
        setting.SetMusic(0.4f);
        setting.SetAutoLogin(false);
        Assert.False(setting.IsAutoLogin());
        setting.Save();
        Setting loaded = Setting.Load();
        Assert.Equal(0.2f, loaded.xRate);
        Assert.Equal(0.3f, loaded.yRate);
        // Turning audio off is stored as a volume of 0 rather than as a separate flag.
        Assert.Equal(0f, loaded.AudioVolume);
        Assert.Equal(0.4f, loaded.MusicVolume);
        Assert.False(loaded.IsAutoLogin());
    }

    [Fact]
    public void ServerInfo_ReadsTheDocumentThenItsSave()
    {
        // With no save in the fresh folder, Create reads the 10 ranks from the document. After
        // Save it reads the saved file, which shows the removal and the new score.
        FreshSaveDir();
        ServerInfo info = ServerInfo.Create();
        Assert.Equal(10, info.Ranks.Count);
        Assert.Equal("FlyingFox", info.Ranks[1].NickName);
        Assert.Equal(98000, info.Ranks[1].Score);
        foreach (RankInfo rank in info.Ranks.Values)
        {
            Assert.Contains(rank.Portrait, new[] { "girl4", "girl5", "girl2" });
        }
        info.Ranks.Remove(10);
        info.Ranks[1].Score = 99000;
        info.Save();
        ServerInfo saved = ServerInfo.Create();
        Assert.Equal(9, saved.Ranks.Count);
        Assert.Equal(99000, saved.Ranks[1].Score);
        Assert.Contains(saved.Ranks[1].Portrait, new[] { "girl4", "girl5", "girl2" });
    }
}
