using System.Collections.Generic;

/// <summary>
/// A playable role (GameInfo.roles, keyed by role id). hp, armor, expAdd and scoreAdd are the
/// level 1 values and grow by their *Up value each level. upgradeItems and upgradePrices give,
/// for level n at index n - 1, the item (1 gold, 2 diamonds) and price of the next level.
/// maxCost is the diamond price of going straight to maxLevel.
/// </summary>
public class PlayerData
{
    public string name;
    public string spriteName;
    public bool locked;
    public int hp;
    public int hpUp;
    public int armor;
    public int armorUp;
    public float expAdd;
    public float expAddUp;
    public float scoreAdd;
    public float scoreAddUp;
    public int maxLevel;
    public int maxCost;
    public List<int> upgradeItems = new List<int>();
    public List<int> upgradePrices = new List<int>();
}
