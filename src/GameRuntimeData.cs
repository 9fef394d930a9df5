using System.Collections.Generic;

/// <summary>
/// Values shared between screens while the game runs; never saved.
/// </summary>
public class GameRuntimeData
{
    public static int chooseModel;
    public static int currentSelectPeople = 1;
    public static int stageIDFinite = 1;
    public static bool freeRevive;
    public static bool goldChange;
    public static bool showEnergyFinite;
    public static List<ActivityInfo> signInfos = new List<ActivityInfo>();

    // The last treasure draw: one entry per item drawn, and the decorations among them.
    public static List<string> uiNameList = new List<string>();
    public static List<string> uiSpriteNameList = new List<string>();
    public static List<int> uiPropAmountList = new List<int>();
    public static List<int> decorationID = new List<int>();

    /// <summary>
    /// Adds n to each of the user's missions of that condition.
    /// </summary>
    public static void SetDailyMission(string condition, int n)
    {
        foreach (MissionInfo mission in GameDataMng.UserInfo.userMissions.Values)
        {
            if (mission.GetCondition() == condition)
            {
                mission.AddCount(n);
            }
        }
    }
}
