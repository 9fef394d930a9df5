using UnityEngine;

/// <summary>
/// The scenes and prefabs that the code loads, built in code as the Unity editor would save them.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
    }
}
