// Stand-in of the Unity engine's message dispatch: Unity messages, SendMessage, Invoke and
// StartCoroutine(string) find their method by name, public or not.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Find(Type type, string name)
        {
            MethodInfo[] found;
            if (cache.TryGetValue((type, name), out found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Flags))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
            found = list.ToArray();
            cache[(type, name)] = found;
            return found;
        }

        static MethodInfo Pick(MonoBehaviour target, string name, object value)
        {
            MethodInfo[] ms = Find(target.GetType(), name);
            foreach (MethodInfo m in ms)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (value == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value)) return m;
            }
            return ms.Length > 0 ? ms[0] : null;
        }

        /// <summary>Calls the named method if the object has it; an exception in it is logged, as Unity does.</summary>
        internal static object Invoke(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Pick(target, name, value);
            return m == null ? null : Call(target, m, value);
        }

        internal static bool Call(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Pick(target, name, value);
            if (m == null) return false;
            Call(target, m, value);
            return true;
        }

        static object Call(MonoBehaviour target, MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) };
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        static object Convert(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
