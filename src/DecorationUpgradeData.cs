/*
 * Holds a decoration's rows by level and reads single fields from them; every getter goes through
 * GetLevel, so a level without a row gives 0 instead of throwing.
 */
using System.Collections.Generic;

/// <summary>
/// A decoration's levels (GameInfo.decorationUpgradeConfigs, keyed by decoration id). A level
/// without a row gives 0.
/// </summary>
public class DecorationUpgradeData
{
    /// <summary>
    /// Starts at 1 unless the config document sets a value.
    /// </summary>
    public int originalLevel = 1;
    public int maxLevel;
    public Dictionary<int, DecorationLevelData> levels = new Dictionary<int, DecorationLevelData>();

    public int GetUpgradePrice(int level)
    {
        DecorationLevelData data = GetLevel(level);
        return data == null ? 0 : data.price;
    }

    public int GetUpgradeNeedFragment(int level)
    {
        DecorationLevelData data = GetLevel(level);
        return data == null ? 0 : data.needFragment;
    }

    public int GetUpgradeAttributeID1(int level)
    {
        DecorationLevelData data = GetLevel(level);
        return data == null ? 0 : data.attributeID1;
    }

    public int GetUpgradeAttributeID2(int level)
    {
        DecorationLevelData data = GetLevel(level);
        return data == null ? 0 : data.attributeID2;
    }

    public float GetUpgradeAttributeAddtion1(int level)
    {
        DecorationLevelData data = GetLevel(level);
        // A missing row gives 0f from the float getters.
        return data == null ? 0 : data.attributeAddtion1;
    }

    public float GetUpgradeAttributeAddtion2(int level)
    {
        DecorationLevelData data = GetLevel(level);
        return data == null ? 0 : data.attributeAddtion2;
    }

    private DecorationLevelData GetLevel(int level)
    {
        DecorationLevelData data;
        // TryGetValue leaves data null when the key is absent; for example, GetUpgradePrice(99)
        // with no row 99 returns 0.
        levels.TryGetValue(level, out data);
        return data;
    }
}
