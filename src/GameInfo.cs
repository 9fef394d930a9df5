using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game config (documents/gameinfo): its tables, keyed by id unless said otherwise.
/// </summary>
public class GameInfo
{
    // What a new player starts with.
    public int startGold;
    public int startDiamond;
    public int startEnergyFinite;

    public Dictionary<int, ItemConfig> ItemConfig = new Dictionary<int, ItemConfig>();
    /// <summary>Keyed by sign-in day 1 to 7.</summary>
    public Dictionary<int, LoginRewordConfig> LoginRewardConfig = new Dictionary<int, LoginRewordConfig>();
    /// <summary>Keyed 1 to 7; activity 7 holds the sign-in entries.</summary>
    public Dictionary<int, ActivityData> ActivityConfigs = new Dictionary<int, ActivityData>();
    public Dictionary<int, ChargeData> ChargeConfig = new Dictionary<int, ChargeData>();
    public Dictionary<int, HappyTimeData> happyTimeData = new Dictionary<int, HappyTimeData>();
    public Dictionary<int, DecorationData> decorationConfig = new Dictionary<int, DecorationData>();
    public Dictionary<int, DecorationUpgradeData> decorationUpgradeConfigs = new Dictionary<int, DecorationUpgradeData>();
    /// <summary>Rank ranges, best first.</summary>
    public List<RankData> rankConfig = new List<RankData>();
    public Dictionary<int, TreasureData> treasureConfig = new Dictionary<int, TreasureData>();
    /// <summary>Treasures (1001 to 1003, with Plans) and the items and decorations they draw.</summary>
    public Dictionary<int, TreasureDrawData> treasureDrawConfig = new Dictionary<int, TreasureDrawData>();
    public Dictionary<int, StageFiniteConfig> StageFiniteConfigs = new Dictionary<int, StageFiniteConfig>();
    public Dictionary<int, StageFiniteMissionConfig> stageFiniteMissionConfigs = new Dictionary<int, StageFiniteMissionConfig>();
    public Dictionary<int, PlayerData> roles = new Dictionary<int, PlayerData>();

    /// <summary>
    /// Empties the last draw's lists in GameRuntimeData.
    /// </summary>
    public void ClearAllUIList()
    {
        GameRuntimeData.uiNameList.Clear();
        GameRuntimeData.uiSpriteNameList.Clear();
        GameRuntimeData.uiPropAmountList.Clear();
        GameRuntimeData.decorationID.Clear();
    }

    /// <summary>
    /// Draws count times from weights (id to weight, summing to allWeight), grants each drawn
    /// item to the user and lists it in GameRuntimeData.
    /// </summary>
    public void SetTreasureContents(int allWeight, Dictionary<int, int> weights, int count)
    {
        for (int i = 0; i < count; i++)
        {
            int r = Random.Range(0, allWeight);
            foreach (KeyValuePair<int, int> pair in weights)
            {
                if (r < pair.Value)
                {
                    GrantTreasureItem(pair.Key);
                    break;
                }
                r -= pair.Value;
            }
        }
    }

    /// <summary>
    /// A decoration is added to the user's decorations (or levelled up when already owned);
    /// any other id is added as an item.
    /// </summary>
    private void GrantTreasureItem(int id)
    {
        TreasureDrawData data = treasureDrawConfig[id];
        if (data.isDecorationUse)
        {
            DecorationInfo decoration;
            if (GameDataMng.UserInfo.decorations.TryGetValue(id, out decoration))
            {
                decoration.AddOneLevel();
            }
            else
            {
                GameDataMng.UserInfo.decorations[id] = DecorationInfo.Create(id);
            }
            GameRuntimeData.decorationID.Add(id);
        }
        else
        {
            UserInfoUtil.AddItem(id, data.num);
        }
        GameRuntimeData.uiNameList.Add(data.name);
        GameRuntimeData.uiSpriteNameList.Add(data.spriteName);
        GameRuntimeData.uiPropAmountList.Add(data.num);
    }
}
