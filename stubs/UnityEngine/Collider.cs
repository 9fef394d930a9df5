// Stand-in for the Unity engine's Collider and BoxCollider (UnityEngine): physics shapes, here only their enabled flag.
namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public class BoxCollider : Collider { }
}
