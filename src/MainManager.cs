using UnityEngine;

/// <summary>
/// On the object "MainManager" of GameStart, kept across scenes: starts the platform SDK and
/// receives its messages.
/// </summary>
public class MainManager : MonoBehaviour
{
    private static MainManager instance;

    void Awake()
    {
        // Coming back to GameStart brings a second copy, which gives way to the kept one.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        PlatformFactory.getPlatformHelper().Init();
    }

    /// <summary>
    /// The SDK's message after a login.
    /// </summary>
    public void LoginFinish(string session)
    {
        PlatformFactory.getPlatformHelper().LoginFinish(session);
    }

    /// <summary>
    /// The SDK's message after a logout.
    /// </summary>
    public void LogoutFinish(string data)
    {
        PlatformFactory.getPlatformHelper().LogoutFinish(data);
    }

    public static void ResetRankList()
    {
        GameDataMng.ServerInfo = ServerInfo.Create();
    }
}
