// Stand-in for the Unity engine's Object (UnityEngine): base of engine objects; Instantiate, Destroy, and "destroyed equals null".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_name;
        internal bool destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o == null); }
        /// <summary>
        /// Plain reference equality, whereas Unity's Equals compares like ==, so a destroyed object
        /// equals null there but not here.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original) { return Clone(original, null, Quaternion.identity); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, Quaternion.identity); }

        /// <summary>Immediate: OnDisable/OnDestroy, detached, and == null from then on.</summary>
        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root even when target is a child, whereas Unity warns that this only works
            // for root objects.
            if (go is not null) go.transform.root.gameObject.keep = true;
        }

        static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null)
            {
                // A shallow memberwise copy, whereas Unity builds the copy from the object's
                // serialized data.
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(src, map);
            root.name = src.name + "(Clone)";
            root.transform.localPosition = position ?? src.transform.position;
            root.transform.localRotation = position.HasValue ? rotation : src.transform.rotation;
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            Engine.Sync(root);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, active = src.activeSelf };
            Transform s = src.transform, t = go.transform;
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            map[src] = go;
            map[s] = t;
            foreach (Component c in src.components)
                if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in s.children) CopyTree(child.gameObject, map).transform.Reparent(t);
            return go;
        }

        /// <summary>Copies the fields Unity would serialize; references into the copied tree are remapped.</summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Element(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Element(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t == typeof(object) || t.IsAbstract || t.IsInterface || t.IsGenericType) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || t.IsValueType && t.Namespace == "UnityEngine";
        }

        static bool Element(Type t)
        {
            return !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && Serializable(t);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            // A null field stays null, whereas Unity's serializer gives a null field of a
            // serializable class a fresh instance.
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array a)
            {
                Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
                return r;
            }
            if (v is IList l)
            {
                var r = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in l) r.Add(CopyValue(x, map));
                return r;
            }
            object c = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, c, map);
            return c;
        }
    }
}
