using System;

/// <summary>
/// Base of the channel store helpers: Buy hands the product to the channel SDK with a new order
/// id; OnSucceed (the SDK's paid message) credits the product's diamonds.
/// </summary>
public abstract class StoreHelper
{
    public virtual void Init()
    {
    }

    public virtual void Buy(string pid)
    {
        LocalBuy(pid, Guid.NewGuid().ToString("N"));
    }

    protected abstract void LocalBuy(string pid, string order_id);

    /// <summary>
    /// note is the product id, a key of ChargeConfig.
    /// </summary>
    public virtual void OnSucceed(string note)
    {
        AfterPaySucceed(GameDataMng.GameInfo.ChargeConfig[int.Parse(note)].ProductNum);
    }

    protected void AfterPaySucceed(int diamonds)
    {
        GameDataMng.UserInfo.Diamond += diamonds;
        UserInfoUtil.Save();
    }
}
