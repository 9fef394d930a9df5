/*
 * WOGAME store: purchases go to the Android helper with pid as the order id, and a success
 * callback turns the paid price into a product amount using ChargeConfig.
 */
using UnityEngine;
using LitJson;

using Thrift;
using Thrift.Protocol;

public class WOGAMEStoreHelper : StoreHelper
{
    public WOGAMEStoreHelper()
    {

    }

    private static AndroidJavaClass platHelperJavaClass = null;
	public override void Init()
	{
	    platHelperJavaClass = new AndroidJavaClass("com.lorberen.platform.platHelper");
	}
	
	public override void Buy(string pid)
    {
		// WO+(无签名）
		LocalBuy(pid, pid);
    }
	
    protected override void LocalBuy(string pid, string order_id)
    {
        float fprice = int.Parse(pid);
        platHelperJavaClass.CallStatic("Buy", order_id, fprice);
    }
    
    public override void OnSucceed(string note)
    {
        int SuccessProductPrice = int.Parse(note);
        int SuccessProductNum = 0;
        // An exact price match takes that config's amount. A cheaper config with a larger amount
        // gives its amount plus 10 per extra price unit. Example: configs 6→60 and 30→300 with
        // note "10" give 60 + 4 * 10 = 100.
        foreach (var v in GameDataMng.GameInfo.ChargeConfig)
        {
            var conf = v.Value;
            if (conf.PriceNum == SuccessProductPrice)
            {
                SuccessProductNum = conf.ProductNum;
            }
            else if (conf.PriceNum < SuccessProductPrice && SuccessProductNum < conf.ProductNum)
            {
                SuccessProductNum = conf.ProductNum + (SuccessProductPrice - conf.PriceNum) * 10;
            }
        }
        AfterPaySucceed(SuccessProductNum);
    }
}
