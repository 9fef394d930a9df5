// Stand-in for the Unity engine's UnityEngine.Events namespace: a parameterless callback.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
