/*
 * Serialized state of one happy-time task (ID, completion time, done flag). Its target, text and
 * rewards come from the happyTimeData row for ID.
 */
using Thrift.Protocol;
using System.Collections.Generic;
public class HappyTimeInfo
{
    [TDataMember(1)]
    public int ID;
    [TDataMember(2)]
    public int LastTime;
    [TDataMember(3)]
    public bool completeMission;

    private HappyTimeData m_baseData;
    /// <summary>
    /// Caches the row after a successful lookup. The getters below use it without a null check, so
    /// ID must exist in happyTimeData.
    /// </summary>
    public HappyTimeData GetBaseData()
    {
        if (m_baseData == null)
            GameDataMng.GameInfo.happyTimeData.TryGetValue(ID, out m_baseData);

        return m_baseData;
    }

    public int GetTarget()
    {
        return GetBaseData().targetNumber;
    }

    public string GetDesc()
    {
        return GetBaseData().content;
    }

    public void Complete(int time)
    {
        completeMission = true;
        LastTime = time;
    }

    public string GetRewardContent()
    {
        return GetBaseData().rewardContent;
    }

    public Dictionary<int, int> GetRewardDic()
    {
        return GetBaseData().reward;
    }
}
