/// <summary>
/// The reward of one sign-in day (GameInfo.LoginRewardConfig, keyed by day 1 to 7).
/// </summary>
public class LoginRewordConfig
{
    public int ItemID;
    public int Num;
}
