/// <summary>
/// Forwards the game's analytics calls to TalkingData.
/// </summary>
public class TalkingDataHelper
{
    public static string GetDeviceId()
    {
        return TalkingDataGA.GetDeviceId();
    }

    public static TDGAAccount SetAccount(string accountId)
    {
        return TDGAAccount.SetAccount(accountId);
    }

    public static void OnReward(int num, string reason)
    {
        // num is the amount of virtual currency given and reason is why; both pass to TalkingData
        // unchanged.
        TDGAVirtualCurrency.OnReward(num, reason);
    }

    public static void OnFailedMission(string missionId, string cause)
    {
        // Reports missionId as failed, with cause as the reason.
        TDGAMission.OnFailed(missionId, cause);
    }
}
