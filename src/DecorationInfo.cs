/*
 * Represents one owned decoration: ID, fragment state, fragment count and level are serialized,
 * and two config rows are loaded lazily behind them. The base row from decorationConfig supplies
 * fixed data such as quality, texts and the max-level bonus. The upgrade row from
 * decorationUpgradeConfigs supplies per-level price, attributes and fragment cost, always queried
 * with the current Level. Each getter falls back to a default (0, null, false, or -1 for quality)
 * when its row is missing. Create builds a fresh instance, and AddOneLevel and IsMaxLevel govern
 * leveling.
 */
using Thrift.Protocol;

public class DecorationInfo
{
    [TDataMember(1)]
    public int ID;

    /// <summary>
    /// Defaults to true through the initializer, but Create sets it to false.
    /// </summary>
    [TDataMember(2)]
    public bool isfragment = true;

    [TDataMember(3)]
    public int fragmentNum;

    [TDataMember(4)]
    public int Level;

    /// <summary>
    /// Lookup caches with no TDataMember tag. A failed lookup leaves them null, so the next call
    /// searches again.
    /// </summary>
    private DecorationUpgradeData dUpgradeData;
    private DecorationData mBaseData;

    /// <summary>
    /// ID must be set before GetBaseData and GetBaseLevel run, since both look up by ID.
    /// fragmentNum starts equal to what GetMaxFragmentNum reports.
    /// </summary>
    public static DecorationInfo Create(int id)
    {
        DecorationInfo info = new DecorationInfo();
        info.ID = id;
        info.fragmentNum =info.GetBaseData().fragmentNum;
        info.isfragment = false;

        info.Level = info.GetBaseLevel();

        return info;
    }

    /// <summary>
    /// 获得亮点升级表
    /// </summary>
    /// <returns></returns>
    public  DecorationUpgradeData GetUpgradeData()
    {
        if (dUpgradeData == null)
        {
            // TryGetValue leaves dUpgradeData null when ID has no upgrade row.
            GameDataMng.GameInfo.decorationUpgradeConfigs.TryGetValue(ID, out dUpgradeData);
        }
        return dUpgradeData;
    }

    /// <summary>
    /// 获取该亮点的基础表
    /// </summary>
    /// <returns></returns>
    public DecorationData GetBaseData()
    {
        if (mBaseData == null)
        {
            // Matches on each row's own id field rather than the dictionary key and stops at the
            // first hit.
            foreach (var pair in GameDataMng.GameInfo.decorationConfig)
            {
                if (pair.Value.id == ID)
                {
                    mBaseData = pair.Value;
                    break;
                }

            }
        }
     
        return mBaseData;
    }
    /// <summary>
    /// 获得该亮点基础等级
    /// </summary>
    /// <returns></returns>
    public int GetBaseLevel()
    {
        DecorationUpgradeData data = GetUpgradeData();
        if (data != null)
        {
            return data.originalLevel;
        }
        // Without an upgrade row the decoration starts at level 1.
        return 1;
    }

    /// <summary>
    /// 获得该亮点满级的特效
    /// </summary>
    /// <returns></returns>
    public int GetMaxEffectID()
    {
        DecorationData data = GetBaseData();
        if (data != null)
        {
            return data.maxLvEffectID;
        }
        return 0;
    }

    /// <summary>
    /// 获得该亮点满级的加成
    /// </summary>
    /// <returns></returns>
    public int GetMaxAddtion()
    {
        DecorationData data = GetBaseData();
        if (data != null)
        {
            return data.maxLvAddtion;
        }
        return 0;
    }

    /// <summary>
    /// 获得该亮点的描述1
    /// </summary>
    /// <returns></returns>
    public string GetDescription1()
    {
        DecorationData data = GetBaseData();
        if (data != null)
        {
            return data.desciption1;
        }

        return null;
    }

    /// <summary>
    /// 获得该亮点的描述2
    /// </summary>
    /// <returns></returns>
    public string GetDescription2()
    {
        DecorationData data = GetBaseData();
        if (data != null)
        {
            return data.desciption2;
        }

        return null;
    }

    /// <summary>
    /// 获取该级说明
    /// </summary>
    /// <returns></returns>
    public string GetFullMaxDescription()
    {
        DecorationData data = GetBaseData();
        if (data != null)
        {
            return data.fullMaxDescription;
        }

        return null;
    }

    /// <summary>
    /// 获取该折射亮点满级需要的碎片数
    /// </summary>
    /// <returns></returns>
    public int GetMaxFragmentNum()
    {
        DecorationData data = GetBaseData();
        if (data != null)
        {
            return data.fragmentNum;
        }
        return 0;
    }
    
    /// <summary>
    /// 获取折射亮点稀有度
    /// </summary>
    /// <returns></returns>
    public int GetQuality()
    {
        DecorationData data = GetBaseData();
        if (data != null)
        {
            return data.quality;
        }

        // -1 signals that no base row was found.
        return -1;
    }

    /// <summary>
    /// 获取消耗特效说明
    /// </summary>
    /// <returns></returns>
    public string GetEffectCondition()
    {
        DecorationData data = GetBaseData();
        if (data != null)
        {
            return data.effectCondition;
        }
        return null;
    }

    /// <summary>
    /// 是否有特效
    /// </summary>
    /// <returns></returns>
    public bool IsAwesome()
    {
        DecorationData data = GetBaseData();
        if (data != null)
        {
            return data.isAwesome;
        }
        return false;
    }
    /// <summary>
    /// 获取升级所需货币
    /// </summary>
    /// <returns></returns>
    public int GetAddedNum()
    {
        DecorationUpgradeData data = GetUpgradeData();
        if(data != null)
        {
            // Price to upgrade from the current Level, computed by the upgrade row.
            return data.GetUpgradePrice(Level);
        }
        return 0;
    }

    /// <summary>
    /// 获取随等级提升的属性
    /// </summary>
    /// <returns></returns>
    public int GetAddAttributeID1()
    {
       DecorationUpgradeData data = GetUpgradeData();
       if (data != null)
       {
           return data.GetUpgradeAttributeID1(Level);
       }
       return 0;
    }

    /// <summary>
    /// 获取随等级提升的属性2
    /// </summary>
    /// <returns></returns>
    public int GetAddAttributeID2()
    {
        DecorationUpgradeData data = GetUpgradeData();
        if (data != null)
        {
            return data.GetUpgradeAttributeID2(Level);
        }
        return 0;
    }

    public float GetAddAttributeAddtion1()
    {
        DecorationUpgradeData data = GetUpgradeData();
        if (data != null)
        {
            // Bonus of the first level-based attribute at the current Level; 0 without upgrade
            // data.
            return data.GetUpgradeAttributeAddtion1(Level);
        }
        return 0;
    }

    public float GetAddAttributeAddtion2()
    {
        DecorationUpgradeData data = GetUpgradeData();
        if (data != null)
        {
            return data.GetUpgradeAttributeAddtion2(Level);
        }
        return 0;
    }

    /// <summary>
    /// 获得升级下一级所需的碎片数
    /// </summary>
    /// <returns></returns>
    public int GetUpgradeFragment()
    {
        DecorationUpgradeData data = GetUpgradeData();
        if (data != null)
        {
            return data.GetUpgradeNeedFragment(Level);
        }
        return 0;
    }
    /// <summary>
    /// 折射亮点加一级
    /// </summary>
    public void AddOneLevel()
    {
        // The IsMaxLevel guard keeps Level from passing maxLevel, and a decoration with no upgrade
        // row never levels.
        if (!IsMaxLevel())
        {
            Level += 1;
        }
        
    }

    /// <summary>
    ///是否满级
    /// </summary>
    public bool IsMaxLevel()
    {
        DecorationUpgradeData data = GetUpgradeData();
        // A missing upgrade row counts as max level. Example: with maxLevel 5, Level 5 gives true
        // and Level 4 gives false.
        return data == null || Level >= data.maxLevel;
    }
}
