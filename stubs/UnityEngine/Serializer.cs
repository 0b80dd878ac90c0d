// Stand-in of the Unity engine's serializer: what an empty scene object's serialized fields hold,
// and the field copy that Instantiate makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serializer
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        /// <summary>The concrete engine type a blank placeholder answers for an abstract one.</summary>
        internal static Type Concrete(Type t)
        {
            if (!t.IsAbstract) return t;
            if (t == typeof(Renderer)) return typeof(MeshRenderer);
            if (t == typeof(Collider)) return typeof(BoxCollider);
            if (t == typeof(UI.Graphic)) return typeof(UI.Image);
            if (t == typeof(UI.Selectable)) return typeof(UI.Button);
            return typeof(Transform);
        }

        static IEnumerable<FieldInfo> Fields(Type type, bool serializedOnly)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    if (serializedOnly && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    yield return f;
                }
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t)
                && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace != "System" && t.GetConstructor(Type.EmptyTypes) != null;
        }

        /// <summary>
        /// Gives the null serialized fields of a new game component what Unity's serializer gives
        /// an empty scene object: "" for strings, empty arrays and lists, a new [Serializable]
        /// object, and a blank placeholder for an engine object. The game's own classes stay null.
        /// </summary>
        internal static void FillDefaults(Component c)
        {
            if (!IsEngineType(c.GetType())) FillDefaults(c, 0);
        }

        static void FillDefaults(object obj, int depth)
        {
            foreach (FieldInfo f in Fields(obj.GetType(), true))
                if (f.GetValue(obj) == null)
                {
                    object v = Default(f.FieldType, f.Name, depth);
                    if (v != null) f.SetValue(obj, v);
                }
        }

        internal static object Default(Type t, string name, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (typeof(Object).IsAssignableFrom(t))
            {
                // Unity's serializer leaves an object reference that was never assigned as null;
                // this stub instead gives engine types a blank placeholder named after the field,
                // returning null only for the game's own types and for abstract engine types that
                // are not components.
                if (!IsEngineType(t) || t.IsAbstract && !typeof(Component).IsAssignableFrom(t)) return null;
                if (t == typeof(GameObject)) return GameObject.Placeholder(name);
                if (typeof(Component).IsAssignableFrom(t)) return GameObject.Placeholder(name).GetComponent(t);
                Object blank = (Object)Activator.CreateInstance(t, true);
                blank.name = name;
                return blank;
            }
            if (depth < 7 && IsSerializableClass(t))
            {
                object o = Activator.CreateInstance(t);
                FillDefaults(o, depth + 1);
                return o;
            }
            return null;
        }

        /// <summary>Makes the objects and components of a copy; CopyFields fills them once all exist.</summary>
        internal static GameObject CloneHierarchy(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(src.name, true, src.transform is RectTransform);
            copy.placeholder = src.placeholder;
            copy.tag = src.tag;
            copy.layer = src.layer;
            if (!src.activeSelf) copy.SetActive(false);
            Transform st = src.transform, ct = copy.transform;
            if (parent != null) ct.SetParent(parent, false);
            ct.localPosition = parent == null ? st.position : st.localPosition;
            ct.localRotation = parent == null ? st.rotation : st.localRotation;
            ct.localScale = st.localScale;
            map[src] = copy;
            map[st] = ct;
            foreach (Component c in src.components)
                if (!(c is Transform) && !c.destroyed)
                    map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in st.children.ToArray()) CloneHierarchy(child.gameObject, ct, map);
            return copy;
        }

        internal static void CopyFields(Dictionary<object, object> map)
        {
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component src && !(src is Transform))
                {
                    Component dst = (Component)pair.Value;
                    if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
                    foreach (FieldInfo f in Fields(src.GetType(), !IsEngineType(src.GetType())))
                        if (f.DeclaringType != typeof(Behaviour)) f.SetValue(dst, Copy(f.GetValue(src), map, 0));
                }
        }

        internal static void CopyAllFields(object src, object dst)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Flags))
                    if (!f.IsStatic && !f.IsInitOnly) f.SetValue(dst, f.GetValue(src));
        }

        /// <summary>Unity copies serialized values by value, and references to the copied objects point at the copies.</summary>
        static object Copy(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            object mapped;
            if (map.TryGetValue(v, out mapped)) return mapped;
            if (v is Object) return v;
            if (v is Array a)
            {
                Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            Type t = v.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) nl.Add(Copy(e, map, depth + 1));
                return nl;
            }
            if (depth < 7 && IsSerializableClass(t))
            {
                object o = Activator.CreateInstance(t);
                foreach (FieldInfo f in Fields(t, true)) f.SetValue(o, Copy(f.GetValue(v), map, depth + 1));
                return o;
            }
            return v;
        }
    }
}
