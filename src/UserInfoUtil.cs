using System;

/// <summary>
/// Changes to the logged-in user (GameDataMng.UserInfo).
/// </summary>
public class UserInfoUtil
{
    /// <summary>
    /// Saves the user under its account, then calls back.
    /// </summary>
    public static void Save(Action callback = null)
    {
        UserInfo user = GameDataMng.UserInfo;
        GameSaveLoadMng.saveStringToFile(LitJson.JsonMapper.ToJson(user), UserInfo.GetSaveName(user.Account));
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Signs in that day (1 to 7): flags its reward as taken and records the time.
    /// </summary>
    public static void SignIn(int day)
    {
        UserInfo user = GameDataMng.UserInfo;
        user.loginInfos[day].GetFlag = 1;
        user.SignInDays = day % 7;
        user.LastLoginTime = ServerTime.CurrentSecond;
    }

    /// <summary>
    /// Item 1 is gold, 2 diamonds, any other goes to the user's items.
    /// </summary>
    public static void AddItem(int id, int num)
    {
        UserInfo user = GameDataMng.UserInfo;
        if (id == 1)
        {
            user.Gold += num;
        }
        else if (id == 2)
        {
            user.Diamond += num;
        }
        else
        {
            int have;
            user.items.TryGetValue(id, out have);
            user.items[id] = have + num;
        }
    }

    public static void UseGold(int num)
    {
        GameDataMng.UserInfo.Gold -= num;
    }

    public static void UseEnergyFinite(int num)
    {
        GameDataMng.UserInfo.energyFinite -= num;
    }

    /// <summary>
    /// Counts a run of the selected role.
    /// </summary>
    public static void SetTaskRoleRun()
    {
        int id = GameRuntimeData.currentSelectPeople;
        int runs;
        GameDataMng.UserInfo.taskInfos.TryGetValue(id, out runs);
        GameDataMng.UserInfo.taskInfos[id] = runs + 1;
    }

    /// <summary>
    /// The config of the selected role.
    /// </summary>
    public static PlayerData GetRoleSelected()
    {
        return GameDataMng.GameInfo.roles[GameRuntimeData.currentSelectPeople];
    }

    public static RoleInfo GetOneRoleInfo(int id)
    {
        return GameDataMng.UserInfo.roles[id];
    }

    public static StageFiniteMissionConfig GetStageFiniteMissionConfig(int id)
    {
        return GameDataMng.GameInfo.stageFiniteMissionConfigs[id];
    }
}
