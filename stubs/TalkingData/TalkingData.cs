// Stand-in for the TalkingData game analytics SDK (TalkingDataGA, TDGAAccount, TDGAVirtualCurrency, TDGAMission): every call is logged, nothing is sent.
using System;
using UnityEngine;

public enum AccountType { ANONYMOUS, REGISTERED }

public static class TalkingDataGA
{
    /// <summary>An id for this device: its machine name.</summary>
    public static string GetDeviceId()
    {
        string id = "device-" + Environment.MachineName;
        Debug.Log("[TalkingData] GetDeviceId -> " + id);
        return id;
    }
}

/// <summary>The analytics account of the player.</summary>
public class TDGAAccount
{
    readonly string mAccountId;

    TDGAAccount(string accountId)
    {
        mAccountId = accountId;
    }

    public static TDGAAccount SetAccount(string accountId)
    {
        Debug.Log("[TalkingData] SetAccount " + accountId);
        return new TDGAAccount(accountId);
    }

    public void SetAccountName(string accountName)
    {
        Debug.Log("[TalkingData] " + mAccountId + " SetAccountName " + accountName);
    }

    public void SetLevel(int level)
    {
        Debug.Log("[TalkingData] " + mAccountId + " SetLevel " + level);
    }

    public void SetAccountType(AccountType type)
    {
        Debug.Log("[TalkingData] " + mAccountId + " SetAccountType " + type);
    }
}

public static class TDGAVirtualCurrency
{
    public static void OnReward(double virtualCurrencyAmount, string reason)
    {
        Debug.Log("[TalkingData] OnReward " + virtualCurrencyAmount + " " + reason);
    }
}

public static class TDGAMission
{
    public static void OnFailed(string missionId, string cause)
    {
        Debug.Log("[TalkingData] Mission OnFailed " + missionId + " " + cause);
    }
}
