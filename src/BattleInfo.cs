/// <summary>
/// Per-run battle state: speed, volume, gold collected, the single active mission and the revives
/// left. Mission progress is passed on to MissionInfo, and the revive price rises with revives
/// already taken.
/// </summary>
public class BattleInfo
{
    public float Speed;

    public float VolumeLeft;

    public int Gold;

    public MissionInfo CurrentMission;
    public int ReviveTime = 3;

    public void AddGold(int num)
    {
        Gold += num;
    }

    public void AddMission(int id)
    {
        CurrentMission = new MissionInfo() { ID = id };
    }

    public void ClearMission()
    {
        CurrentMission = null;
    }

    public bool AddMissionCnt(string condition, int cnt)
    {
        // Counts toward the current mission only when its condition string matches. Returns true
        // once completion reaches the target.
        if (CurrentMission != null && CurrentMission.GetCondition() == condition)
        {
            CurrentMission.AddCount(cnt);
            return CurrentMission.Completion >= CurrentMission.GetTarget();
        }

        return false;
    }

    public int GetMissionCnt()
    {
        if (CurrentMission != null)
        {
            return CurrentMission.Completion;
        }

        return 0;
    }

    public bool HasMission()
    {
        return CurrentMission != null && CurrentMission.Completion < CurrentMission.GetTarget();
    }

    public int GetRevivePrice()
    {
        // 高级复活币免费除个
        if (GameRuntimeData.freeRevive)
        {
            return 0;
        }

        // With ReviveTime at its initial 3, already is 1 and the price is 1. At 2 the price is 5,
        // and any other value costs 20.
        int already = GetAlready();
        if (already == 1)
        {
            return 1;
        }
        if (already == 2)
        {
            return 5;
        }
        return 20;
    }

    public int GetAlready()
    {
        return (4 - ReviveTime);
    }
}
