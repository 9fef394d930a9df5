using UnityEngine;

/// <summary>
/// Scene changes.
/// </summary>
public class SceneManager
{
    public static readonly SceneManager Share = new SceneManager();

    public void GotoNextScene(string name)
    {
        Application.LoadLevel(name);
    }

    /// <summary>
    /// The level loads straight away; there is no loading screen.
    /// </summary>
    public void GotoNextSceneViaPreLoading(string name)
    {
        Application.LoadLevel(name);
    }
}
