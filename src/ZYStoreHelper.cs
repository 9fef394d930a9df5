/*
 * Sends purchases to the Android helper's Buy with the order id and pid parsed as an integer
 * price. Init must run before LocalBuy.
 */
using UnityEngine;
using LitJson;

public class ZYStoreHelper : StoreHelper
{
    private static AndroidJavaClass platHelperJavaClass = null;
	public override void Init()
	{
	    platHelperJavaClass = new AndroidJavaClass("com.lorberen.platform.platHelper");
	}
    protected override void LocalBuy(string pid, string order_id)
    {
        float fprice = int.Parse(pid);
        platHelperJavaClass.CallStatic("Buy", order_id, fprice);
    }
    
}
