using System.Collections.Generic;

/// <summary>
/// A happy-time mission (GameInfo.happyTimeData, keyed by id).
/// </summary>
public class HappyTimeData
{
    public string content;
    public int targetNumber;
    public string rewardContent;
    public Dictionary<int, int> reward = new Dictionary<int, int>();
}
