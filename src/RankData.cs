/// <summary>
/// The treasure given for ranks highRank to lowRank (1-based, inclusive).
/// </summary>
public class RankData
{
    public int highRank;
    public int lowRank;
    public int rewardTreasureID;
}
