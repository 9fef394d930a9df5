/*
 * Holds one activity slot for a player: the serialized id, seat and reward and finish flags, plus
 * getters that read text, icons, the required value and rewards from the activity config for id.
 * Every getter goes through GetActivityData and returns null or 0 when no config matches. Seat 0
 * reads the activity's own Orig fields. Any other seat reads the follow-up fields from
 * StageConfigs at that seat index.
 */
using System.Collections.Generic;
using Thrift.Protocol;

// 运营活动
public class ActivityInfo
{
    [TDataMember(1)]
    public int id;

    [TDataMember(2)]
    public int seatID;

    /// <summary>
    /// 奖励是否已领取
    /// </summary>
    [TDataMember(3)]
    public bool isReward;

    /// <summary>
    /// 是否完成
    /// </summary>
    [TDataMember(4)]
    public bool isFinish;

    public ActivityData activityData;

    public ActivityInfo()
    {
    }

    public ActivityInfo(int id, int seatID)
    {
        this.id = id;
        this.seatID = seatID;
    }

    /// <summary>
    /// Walks ActivityConfigs and returns the value whose key equals id, so the cost grows with the
    /// number of configured activities; null when no key matches.
    /// </summary>
    public ActivityData GetActivityData()
    {
        if (activityData == null)
        {
            foreach (var activityConfig in GameDataMng.GameInfo.ActivityConfigs)
            {
                if (activityConfig.Key == id)
                {
                    return activityConfig.Value;
                }
            }
        }
        return null;
    }

    public string GetFirstContent()
    {
        ActivityData data = GetActivityData();
        if (data != null)
        {
            return data.firstContent;
        }

        return null;
    }

    public string GetSecondContent()
    {
        ActivityData data = GetActivityData();
        if (data != null)
        {
            return data.secondContent;
        }

        return null;
    }

    public string GetIntroduceContent()
    {
        ActivityData data = GetActivityData();
        if (data != null)
        {
            // Seat 0 is the opening stage with its own fields. A non-zero seatID must be a valid
            // StageConfigs index.
            if (seatID == 0)
            {
                return data.introduceContentOrig;
            }

            return data.StageConfigs[seatID].introduceContentFollow;
        }
        return null;
    }

    public int GetValueNeed()
    {
        ActivityData data = GetActivityData();
        if (data != null)
        {
            // The value needed is valueOrig for seat 0 and the stage's valueFollow otherwise.
            if (seatID == 0)
            {
                return data.valueOrig;
            }

            return data.StageConfigs[seatID].valueFollow;
        }
        return 0;
    }

    public Dictionary<int, int> GetReward()
    {
        ActivityData data = GetActivityData();
        if (data != null)
        {
            if(seatID == 0)
            {
                // Returns the config's own dictionary object, so changes made through the result
                // show up in the shared config.
                return data.reward;
            }

            return data.StageConfigs[seatID].rewardFollow;
        }
        return null;
    }

    public string GetIcon1()
    {
        ActivityData data = GetActivityData();
        if (data != null)
        {
            if (seatID == 0)
            {
                return data.iconOrig1;
            }

            return data.StageConfigs[seatID].iconFollow1;
        }
        return null;
    }

    public string GetIcon2()
    {
        ActivityData data = GetActivityData();
        if (data != null)
        {
            if (seatID == 0)
            {
                return data.iconOrig2;
            }

            return data.StageConfigs[seatID].iconFollow2;
        }
        return null;
    }

    public string GetIcon3()
    {
        ActivityData data = GetActivityData();
        if (data != null)
        {
            if (seatID == 0)
            {
                return data.iconOrig3;
            }

            return data.StageConfigs[seatID].iconFollow3;
        }
        return null;
    }

    public string GetIcon4()
    {
        ActivityData data = GetActivityData();
        if (data != null)
        {
            if (seatID == 0)
            {
                return data.iconOrig4;
            }

            return data.StageConfigs[seatID].iconFollow4;
        }
        return null;
    }
}
