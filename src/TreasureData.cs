/// <summary>
/// A treasure box (GameInfo.treasureConfig, keyed by treasure id).
/// </summary>
public class TreasureData
{
    /// <summary>
    /// How many times a day the box can be opened.
    /// </summary>
    public int buyingTimes;
}
