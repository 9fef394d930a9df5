using System.Collections.Generic;

/// <summary>
/// The star rewards of a finite stage (GameInfo.StageFiniteConfigs, keyed by stage id): item id
/// to amount.
/// </summary>
public class StageFiniteConfig
{
    public Dictionary<int, int> starOneReward = new Dictionary<int, int>();
    public Dictionary<int, int> starTwoReward = new Dictionary<int, int>();
    public Dictionary<int, int> starThreeReward = new Dictionary<int, int>();
}
