using UnityEngine;

/// <summary>
/// The logged-in user, the game config and the server ranks.
/// </summary>
public class GameDataMng
{
    public static UserInfo UserInfo;

    private static GameInfo gameInfo;
    private static ServerInfo serverInfo;

    /// <summary>
    /// The config document documents/gameinfo, loaded once.
    /// </summary>
    public static GameInfo GameInfo
    {
        get
        {
            if (gameInfo == null)
            {
                TextAsset asset = Resources.Load<TextAsset>("documents/gameinfo");
                gameInfo = LitJson.JsonMapper.ToObject<GameInfo>(asset.text);
            }
            return gameInfo;
        }
    }

    /// <summary>
    /// The server ranks, created on first use (ServerInfo.Create).
    /// </summary>
    public static ServerInfo ServerInfo
    {
        get
        {
            if (serverInfo == null)
            {
                serverInfo = ServerInfo.Create();
            }
            return serverInfo;
        }
        set
        {
            serverInfo = value;
        }
    }
}
