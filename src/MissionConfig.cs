using System.Collections.Generic;

/// <summary>
/// A mission (Database missionConfigDB, keyed by id). Type 0 counts at any time; any other type
/// stops counting for the rest of the day once completed. time is the cool-down in seconds.
/// </summary>
public class MissionConfig
{
    public int type;
    public string condition;
    public int conditionNumber;
    public string description;
    public int time;
    public int rewardTreasureID;
    public List<string> icons = new List<string>();
    public Dictionary<int, int> rewards = new Dictionary<int, int>();
}
