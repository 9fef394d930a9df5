using System.Collections.Generic;

/// <summary>
/// An activity (GameInfo.ActivityConfigs, keyed 1 to 7). Seat 0 is the first step (the *Orig
/// fields); seats 1 and up are its StageConfigs.
/// </summary>
public class ActivityData
{
    public string firstContent;
    public string secondContent;
    public string introduceContentOrig;
    public int valueOrig;
    public Dictionary<int, int> reward = new Dictionary<int, int>();
    public string iconOrig1;
    public string iconOrig2;
    public string iconOrig3;
    public string iconOrig4;
    public Dictionary<int, StageConfig> StageConfigs = new Dictionary<int, StageConfig>();
}
