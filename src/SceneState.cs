using UnityEngine;

/// <summary>
/// Base of the screens.
/// </summary>
public class SceneState : MonoBehaviour
{
    /// <summary>
    /// The menu's UI root, which the screens open under; set by UIStateManager.
    /// </summary>
    public static GameObject mUIRoot;

    /// <summary>
    /// The state manager that opened this screen.
    /// </summary>
    [HideInInspector]
    public UIStateManager mStateParent;
}
