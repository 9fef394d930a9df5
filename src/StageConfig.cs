using System.Collections.Generic;

/// <summary>
/// A follow-up step of an activity (ActivityData.StageConfigs, keyed by seat 1, 2...).
/// </summary>
public class StageConfig
{
    public string introduceContentFollow;
    public int valueFollow;
    public Dictionary<int, int> rewardFollow = new Dictionary<int, int>();
    public string iconFollow1;
    public string iconFollow2;
    public string iconFollow3;
    public string iconFollow4;
}
