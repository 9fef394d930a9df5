/// <summary>
/// A diamond product (GameInfo.ChargeConfig, keyed by product id): its price and the diamonds it
/// gives.
/// </summary>
public class ChargeData
{
    public int PriceNum;
    public int ProductNum;
}
