/// <summary>
/// The star goals of a finite stage (GameInfo.stageFiniteMissionConfigs, keyed by stage id); "X"
/// in the description stands for the goal.
/// </summary>
public class StageFiniteMissionConfig
{
    public string spriteName;
    public string description;
    public int starOne;
    public int starTwo;
    public int starThree;
}
