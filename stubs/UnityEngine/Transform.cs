// Stand-in for the Unity engine's Transform (UnityEngine): hierarchy and position, rotation and scale through the parent chain.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform(GameObject go) { owner = go; }

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get { return parentT is null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT is null ? value : parentT.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentT is null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        /// <summary>
        /// Private in this stub, unlike Unity, whose Transform exposes lossyScale as a public
        /// read-only property.
        /// </summary>
        Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScale, p = parentT is null ? Vector3.one : parentT.lossyScale;
                return new Vector3(s.x * p.x, s.y * p.y, s.z * p.z);
            }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = localScale;
            Vector3 q = localPosition + localRotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
            return parentT is null ? q : parentT.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = parentT is null ? p : parentT.InverseTransformPoint(p);
            q = Quaternion.Inverse(localRotation) * (q - localPosition);
            Vector3 s = localScale;
            return new Vector3(q.x / s.x, q.y / s.y, q.z / s.z);
        }

        /// <summary>Rotates by Euler angles in local space.</summary>
        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        /// <summary>Setting the parent keeps the world position, as SetParent(value, true).</summary>
        public Transform parent { get { return parentT; } set { SetParent(value, true); } }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            if (worldPositionStays)
            {
                Vector3 pos = position, scale = lossyScale;
                Quaternion rot = rotation;
                Reparent(parent);
                position = pos;
                rotation = rot;
                Vector3 p = parent is null ? Vector3.one : parent.lossyScale;
                localScale = new Vector3(scale.x / p.x, scale.y / p.y, scale.z / p.z);
            }
            else Reparent(parent);
            Engine.Sync(gameObject);
        }

        internal void Reparent(Transform parent)
        {
            if (parentT is null) Engine.roots.Remove(gameObject);
            else parentT.children.Remove(this);
            parentT = parent;
            if (parent is not null) parent.children.Add(this);
            else if (!gameObject.asset && !gameObject.destroyed) Engine.roots.Add(gameObject);
        }

        public Transform root { get { return parentT is null ? this : parentT.root; } }
        public int childCount { get { return children.Count; } }
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>Enumerates a snapshot of the children, so destroying them meanwhile is safe.</summary>
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        /// <summary>A descendant by name or by path of names ("a/b"), active or not.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t is null) return null;
            }
            return t;
        }
    }
}
