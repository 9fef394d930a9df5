// Stand-in for the Sirius.Protocol message types (the game server's protocol): declared only, as the game holds but never fills them.
namespace Sirius.Protocol
{
    /// <summary>One row of a server leaderboard.</summary>
    public class SRankItem
    {
    }

    /// <summary>A server leaderboard.</summary>
    public class Leaderboard
    {
    }
}
