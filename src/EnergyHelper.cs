/*
 * Derives stamina from time instead of storing a counter. Each 600 seconds since
 * UserInfo.LastEnergyTime is one point, up to kMax 15, and AddtionalEnergy holds points above that
 * cap. Reading, spending and granting each recompute n from the current server second and then
 * move LastEnergyTime to encode the new amount. The static energy and lastTime fields are scratch
 * values that every call overwrites.
 */
using Thrift.Protocol;

/// <summary>
/// 体力相关
/// </summary>
public class EnergyHelper
{
    public const int kMax = 15;
    public const int kCoolDownTime = 600;
    #region 体力打表
    private static int energy;
    private static int lastTime;
    #endregion

    /// <summary>
    /// 获取体力
    /// </summary>
    public static int Energy
    {                         
        get
        {
            lastTime = GameDataMng.UserInfo.LastEnergyTime;
            // Example: LastEnergyTime 1800 seconds ago gives n = 3. At the cap, LastEnergyTime is
            // pulled forward to exactly 15 cooldowns ago, so elapsed time cannot build up past it.
            int n = (ServerTime.CurrentSecond - lastTime) / kCoolDownTime;
            if (n > 0)
            {
                if (n + GameDataMng.UserInfo.AddtionalEnergy >= kMax)
                {
                    GameDataMng.UserInfo.LastEnergyTime = ServerTime.CurrentSecond - kMax * kCoolDownTime;
                    energy = kMax + GameDataMng.UserInfo.AddtionalEnergy;
                }
                else
                {
                    energy = n;
                }
                
            }
			else
			{
				energy = 0;
			}
            return energy;
        }
    }

    public static int UseEnergy()
    {
        lastTime = GameDataMng.UserInfo.LastEnergyTime;
        int n = (ServerTime.CurrentSecond - lastTime) / kCoolDownTime;
        if (n > 0)
        {
            // At or above the cap the extra pool is spent first. Only when it is empty does
            // LastEnergyTime move to 14 cooldowns ago, leaving 14 points.
            if (n + GameDataMng.UserInfo.AddtionalEnergy >= kMax)
            {
                energy = kMax + GameDataMng.UserInfo.AddtionalEnergy - 1;
                if (GameDataMng.UserInfo.AddtionalEnergy > 0)
                {
                    GameDataMng.UserInfo.AddtionalEnergy--;
                }
                else
                {
                    GameDataMng.UserInfo.LastEnergyTime = ServerTime.CurrentSecond - kMax * kCoolDownTime + kCoolDownTime;
                }
            }
            else if (n >= 1)
            {
                // Below the cap, spending shifts LastEnergyTime one cooldown later, so n = 5
                // becomes 4. With n at 0 or below, nothing changes and 0 is returned.
                energy = n - 1;
                GameDataMng.UserInfo.LastEnergyTime += kCoolDownTime;
            }
            return energy;
        }
        return 0;
    }


    public static int AddEnergy(int amount)
    {
        lastTime = GameDataMng.UserInfo.LastEnergyTime;
        int n = (ServerTime.CurrentSecond - lastTime) / kCoolDownTime;

        if (n >= kMax)
        {
            GameDataMng.UserInfo.AddtionalEnergy += amount;
            energy = kMax + GameDataMng.UserInfo.AddtionalEnergy;
            GameDataMng.UserInfo.LastEnergyTime = ServerTime.CurrentSecond - kMax * kCoolDownTime;
        }
        else if (n >= 0)
        {
            if (n + amount >= kMax)
            {
                // Overflow past the cap goes to the pool. Example: n = 10 and amount = 8 add 3 to
                // AddtionalEnergy.
                GameDataMng.UserInfo.AddtionalEnergy += n + amount - kMax;
                energy = kMax + GameDataMng.UserInfo.AddtionalEnergy;
                GameDataMng.UserInfo.LastEnergyTime = ServerTime.CurrentSecond - kMax * kCoolDownTime;
            }
            else
            {
                energy = n + amount;
                GameDataMng.UserInfo.AddtionalEnergy = 0;
                // Rewinding to exactly energy cooldowns ago makes later reads see n = energy, and
                // partial progress toward the next point is dropped.
                GameDataMng.UserInfo.LastEnergyTime = ServerTime.CurrentSecond - energy * kCoolDownTime;
            }
        }
        else
        {
            // Reached when LastEnergyTime is at least one cooldown ahead of now: it is reset to
            // now and 0 is reported.
            GameDataMng.UserInfo.LastEnergyTime = ServerTime.CurrentSecond;
            energy = 0;
        }
        return energy;
    }
	/// <summary>
	/// 活动领取体力含附加体力
	/// </summary>
	/// <param name="amount"></param>
	/// <returns></returns>
    public static int AddEnergyInActivity(int amount)
    {
        lastTime = GameDataMng.UserInfo.LastEnergyTime;
        int n = (ServerTime.CurrentSecond - lastTime) / kCoolDownTime; 
        
        if (n+amount >= kMax)
        {
            // Math.Min ignores regeneration past the cap, so n = 20 and amount = 5 add 5 to the
            // pool. Unlike AddEnergy, the lower branch leaves AddtionalEnergy as it is.
            GameDataMng.UserInfo.AddtionalEnergy += System.Math.Min(n, kMax) + amount - kMax;
            energy = kMax + GameDataMng.UserInfo.AddtionalEnergy;
            GameDataMng.UserInfo.LastEnergyTime = ServerTime.CurrentSecond - kMax * kCoolDownTime;
        }
        else 
        {
            energy = n + amount;
            GameDataMng.UserInfo.LastEnergyTime = ServerTime.CurrentSecond - energy * kCoolDownTime;   
        }  
        return energy;
    }


    public static int GetCoolDownTime()
    {
        lastTime = GameDataMng.UserInfo.LastEnergyTime;

        var n = (ServerTime.CurrentSecond - lastTime) / kCoolDownTime;

        if (n >= kMax)
        {
            return 0;
        }

        // Seconds until the next point. Example: 1000 seconds elapsed gives n = 1, and 1200 - 1000
        // = 200.
        return (n + 1) * kCoolDownTime - (ServerTime.CurrentSecond - lastTime);
    }
}
