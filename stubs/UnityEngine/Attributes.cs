// Stand-in for the Unity engine's script attributes (UnityEngine): SerializeField, HideInInspector, AddComponentMenu.
using System;

namespace UnityEngine
{
    /// <summary>A non-public field that Instantiate copies.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
