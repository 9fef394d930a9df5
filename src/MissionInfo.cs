/*
 * Serialized mission progress (ID, last completion time, count) backed by the MissionConfig row
 * for ID in Database. That row supplies the cooldown, target, condition, icons and rewards.
 */
using Thrift.Protocol;

public class MissionInfo
{
    [TDataMember(1)]
    public int ID;
    [TDataMember(2)]
    public int LastTime;
    [TDataMember(3)]
    public int Completion;

    private MissionConfig m_baseData;
    /// <summary>
    /// The getters use the row without null checks, so ID must exist in MissionConfigData.
    /// </summary>
    public MissionConfig GetBaseData()
    {
        if (m_baseData == null)
            Database.instance.missionConfigDB.MissionConfigData.TryGetValue(ID, out m_baseData);

        return m_baseData;
    }
    public int GetCD()
    {
        // Remaining cooldown in seconds, negative once it has passed. Example: time 3600 with
        // LastTime 600 seconds ago gives 3000.
        return GetBaseData().time + LastTime - ServerTime.CurrentSecond;
    }

    public int GetTotalCd()
    {
        return GetBaseData().time;
    }

    public int GetTarget()
    {
        return GetBaseData().conditionNumber;
    }

    public string GetDesc()
    {
        return GetBaseData().description;
    }

    public int GetRewardTreasureId()
    {
        return GetBaseData().rewardTreasureID;
    }

    public int GetConfigType()
    {
        return GetBaseData().type;
    }

    public void Complete(int time)
    {
        LastTime = time;
    }

    public string GetIcon1()
    {
        MissionConfig data = GetBaseData();
        // Assumes at least one icon; GetIcon2 returns null when there is no second one.
        return data.icons[0];
    }

    public string GetIcon2()
    {
        MissionConfig data = GetBaseData();
        if(data.icons.Count > 1)
        {
            return data.icons[1];
        }

        return null;
    }

    public System.Collections.Generic.Dictionary<int, int> GetRewards()
    {
        MissionConfig data = GetBaseData();

        return data.rewards;
    }

    public void AddCount(int cnt)
    {
        // A mission with a non-zero type whose LastTime is today takes no more progress. Otherwise
        // Completion is clamped to the target, so 8 + 5 with target 10 gives 10.
        if (GetConfigType() != 0 && ServerTime.IsToday(LastTime))
        {
            return;
        }
        
        if (Completion + cnt > GetTarget())
            Completion = GetTarget();
        else
            Completion += cnt;
    }

    public string GetCondition()
    {
        return GetBaseData().condition;
    }
}
