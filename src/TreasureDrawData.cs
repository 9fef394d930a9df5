using System.Collections.Generic;

/// <summary>
/// A row of GameInfo.treasureDrawConfig. A treasure (1001 to 1003) has Plans; a drawable item or
/// decoration has its name, sprite and the amount one draw gives.
/// </summary>
public class TreasureDrawData
{
    public List<TreasurePlan> Plans = new List<TreasurePlan>();
    public string name;
    public string spriteName;
    public int num = 1;
    public bool isDecorationUse;
}
