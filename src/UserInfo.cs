using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A player's saved data, one save file per account.
/// </summary>
public class UserInfo
{
    public string Account;
    /// <summary>Set at registration; empty for a player made from the nickname box.</summary>
    public string Password = string.Empty;
    public int ID;
    public string IconName;
    public int Level = 1;
    public int Gold;
    public int Diamond;
    public int score;
    /// <summary>The player's last rank on the leaderboard, 1-based.</summary>
    public int rank;
    public int registerTime;
    public bool finishGuide;
    public bool isChangeScore;
    public bool hasDecorationComposed;
    public StageModeType StageMode;

    // Energy (EnergyHelper) and finite-stage energy.
    public int LastEnergyTime;
    public int AddtionalEnergy;
    public int energyFinite;

    // Sign-in: the time of the last sign-in, and the day signed last (day % 7).
    public int LastLoginTime;
    public int SignInDays;
    /// <summary>Keyed by day 1 to 7.</summary>
    public Dictionary<int, LoginInfo> loginInfos = new Dictionary<int, LoginInfo>();

    /// <summary>Keyed 1 to N.</summary>
    public Dictionary<int, MissionInfo> userMissions = new Dictionary<int, MissionInfo>();
    /// <summary>Keys of userMissions.</summary>
    public List<int> missionList = new List<int>();
    /// <summary>Keys of userMissions waiting to be checked.</summary>
    public List<int> checkMissionList = new List<int>();
    public int missionFinishNumber;
    public int normalTreasureTimes;
    public Dictionary<int, HappyTimeInfo> happyMissionList = new Dictionary<int, HappyTimeInfo>();
    /// <summary>Keyed by activity * 100 + seat.</summary>
    public Dictionary<int, ActivityInfo> activityMissionList = new Dictionary<int, ActivityInfo>();
    public List<ActiveAmountInfo> activeAmountInfos = new List<ActiveAmountInfo>();
    /// <summary>Runs per role id.</summary>
    public Dictionary<int, int> taskInfos = new Dictionary<int, int>();
    /// <summary>Stars got per finite stage.</summary>
    public Dictionary<int, int> stageCompleteInfos = new Dictionary<int, int>();
    /// <summary>Progress per finite-stage mission.</summary>
    public Dictionary<int, int> stageMissions = new Dictionary<int, int>();

    public Dictionary<int, RoleInfo> roles = new Dictionary<int, RoleInfo>();
    public Dictionary<int, DecorationInfo> decorations = new Dictionary<int, DecorationInfo>();
    /// <summary>Items other than gold and diamonds: id to amount.</summary>
    public Dictionary<int, int> items = new Dictionary<int, int>();

    private Dictionary<int, RankInfo> rankList = new Dictionary<int, RankInfo>();

    public UserInfo()
    {
    }

    /// <summary>
    /// A new player: full energy, and the gold, diamonds and finite energy of the config.
    /// </summary>
    public UserInfo(string nickName)
    {
        GameInfo config = GameDataMng.GameInfo;
        Account = nickName;
        // Well above the ids of the server's ranks.
        ID = 100000 + Random.Range(0, 900000);
        Gold = config.startGold;
        Diamond = config.startDiamond;
        energyFinite = config.startEnergyFinite;
        LastEnergyTime = ServerTime.CurrentSecond - EnergyHelper.kMax * EnergyHelper.kCoolDownTime;
        normalTreasureTimes = config.treasureConfig[1001].buyingTimes;
        foreach (int day in config.LoginRewardConfig.Keys)
        {
            loginInfos[day] = new LoginInfo() { Day = day };
        }
    }

    public static string GetSaveName(string account)
    {
        return "User_" + account;
    }

    /// <summary>
    /// That account's save, else a new UserInfo with an empty Account.
    /// </summary>
    public static UserInfo Load(string account)
    {
        UserInfo info = GameSaveLoadMng.loadStringFromFile<UserInfo>(GetSaveName(account), false);
        if (info == null)
        {
            info = new UserInfo();
        }
        return info;
    }

    /// <summary>
    /// The cached rank list; nothing fills it, so the rank screen builds its list from the server.
    /// </summary>
    public Dictionary<int, RankInfo> GetRankList()
    {
        return rankList;
    }

    public void SetRole()
    {
        roles.Clear();
        foreach (KeyValuePair<int, PlayerData> pair in GameDataMng.GameInfo.roles)
        {
            roles[pair.Key] = new RoleInfo() { ID = pair.Key, locked = pair.Value.locked };
        }
    }

    public void SetUserMissions()
    {
        userMissions.Clear();
        foreach (int id in Database.instance.missionConfigDB.MissionConfigData.Keys)
        {
            userMissions[userMissions.Count + 1] = new MissionInfo() { ID = id };
        }
    }

    public void SetHappyMissionList()
    {
        happyMissionList.Clear();
        foreach (int id in GameDataMng.GameInfo.happyTimeData.Keys)
        {
            happyMissionList[id] = new HappyTimeInfo() { ID = id };
        }
    }

    public void SetStageCompleteInfo()
    {
        stageCompleteInfos.Clear();
        foreach (int id in GameDataMng.GameInfo.StageFiniteConfigs.Keys)
        {
            stageCompleteInfos[id] = 0;
        }
    }

    public void SetStageMission()
    {
        stageMissions.Clear();
        foreach (int id in GameDataMng.GameInfo.stageFiniteMissionConfigs.Keys)
        {
            stageMissions[id] = 0;
        }
    }

    public void SetActivityMissionList()
    {
        activityMissionList.Clear();
        foreach (KeyValuePair<int, ActivityData> pair in GameDataMng.GameInfo.ActivityConfigs)
        {
            activityMissionList[pair.Key * 100] = new ActivityInfo(pair.Key, 0);
            foreach (int seat in pair.Value.StageConfigs.Keys)
            {
                activityMissionList[pair.Key * 100 + seat] = new ActivityInfo(pair.Key, seat);
            }
        }
    }

    public void SetActiveAmountInfos()
    {
        activeAmountInfos.Clear();
        foreach (ActiveAmount amount in System.Enum.GetValues(typeof(ActiveAmount)))
        {
            activeAmountInfos.Add(new ActiveAmountInfo(amount));
        }
    }

    /// <summary>
    /// Costumes are the decorations: a new player has none.
    /// </summary>
    public void SetCostumeList()
    {
        decorations.Clear();
    }

    public void SetTaskInfos()
    {
        taskInfos.Clear();
        foreach (int id in GameDataMng.GameInfo.roles.Keys)
        {
            taskInfos[id] = 0;
        }
    }
}
