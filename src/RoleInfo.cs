using System;

/// <summary>
/// A role the user has (UserInfo.roles), its values worked out from its PlayerData.
/// </summary>
public class RoleInfo
{
    public int ID;
    public int Level = 1;
    public bool locked;

    private PlayerData GetData()
    {
        return GameDataMng.GameInfo.roles[ID];
    }

    public int GetMaxLevel()
    {
        return GetData().maxLevel;
    }

    public bool IsMaxLevel()
    {
        return Level >= GetMaxLevel();
    }

    /// <summary>
    /// Diamonds to reach the max level at once.
    /// </summary>
    public int GetMaxCost()
    {
        return GetData().maxCost;
    }

    public string GetNameUI()
    {
        return GetData().name;
    }

    /// <summary>
    /// The role's sprite name.
    /// </summary>
    public string GetName()
    {
        return GetData().spriteName;
    }

    public int GetHp()
    {
        return GetData().hp + (Level - 1) * GetData().hpUp;
    }

    public int GetHpMax()
    {
        return GetData().hp + (GetMaxLevel() - 1) * GetData().hpUp;
    }

    public int GetArmor()
    {
        return GetData().armor + (Level - 1) * GetData().armorUp;
    }

    public int GetArmorMax()
    {
        return GetData().armor + (GetMaxLevel() - 1) * GetData().armorUp;
    }

    public float GetExpAdd()
    {
        return GetData().expAdd + (Level - 1) * GetData().expAddUp;
    }

    public float GetExpAddMax()
    {
        return GetData().expAdd + (GetMaxLevel() - 1) * GetData().expAddUp;
    }

    public float GetScoreAdd()
    {
        return GetData().scoreAdd + (Level - 1) * GetData().scoreAddUp;
    }

    public float GetScoreAddMax()
    {
        return GetData().scoreAdd + (GetMaxLevel() - 1) * GetData().scoreAddUp;
    }

    /// <summary>
    /// The item (1 gold, 2 diamonds) and price of the next level; at the max level, those of the
    /// last step.
    /// </summary>
    public void GetUpgradePrice(out int itemId, out int price)
    {
        PlayerData data = GetData();
        int index = Math.Min(Level, data.upgradePrices.Count) - 1;
        itemId = data.upgradeItems[index];
        price = data.upgradePrices[index];
    }

    public void AddOneLevel()
    {
        if (!IsMaxLevel())
        {
            Level++;
        }
    }

    public void Lock()
    {
        locked = true;
    }
}
