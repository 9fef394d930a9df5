/*
 * One leaderboard row with a copy constructor, a check against the current user's ID, and a fixed
 * table of portrait names for indexes 0 to 2.
 */
using System.Collections.Generic;

public class RankInfo
{
    public int ID;

    public string NickName = string.Empty;

    public int Score;

    public int Rank;

    public string Portrait = string.Empty;


    private static Dictionary<int, string> image = new Dictionary<int, string>(){{1,"girl5"},{2,"girl2"},{0, "girl4"}};


    public RankInfo()
    {
    }

    public RankInfo(RankInfo rankInfo)
    {
        ID = rankInfo.ID;
        NickName = rankInfo.NickName;
        Score = rankInfo.Score;
        Rank = rankInfo.Rank;
		Portrait = rankInfo.Portrait;
    }

    public bool IsMe()
    {
        return ID == GameDataMng.UserInfo.ID;
    }

    public static string GetImage(int idx)
    {
        // Keys other than 0, 1 and 2 throw KeyNotFoundException.
        return image[idx];
    }
}
