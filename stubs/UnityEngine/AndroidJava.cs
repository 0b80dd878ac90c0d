// Stand-in of the Unity engine's Android bridge: AndroidJavaClass and AndroidJavaObject go by
// name to the C# class whose full name is the Java class name (the SDK stand-ins in
// stubs/Android), and UnitySendMessage carries the Java side's answers back to a game object.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly Type type;
        internal readonly object instance;

        public AndroidJavaObject(string className, params object[] args)
        {
            type = FindClass(className);
            instance = Activator.CreateInstance(type, Unwrap(args));
        }
        internal AndroidJavaObject(Type type, object instance) { this.type = type; this.instance = instance; }

        internal static Type FindClass(string name)
        {
            Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(x => x != null);
            if (t == null)
            {
                try { t = Assembly.Load("Android").GetType(name); } catch (Exception) { }
            }
            // Unity raises AndroidJavaException for these errors; this stub throws a plain
            // Exception whose message starts with the Java error name.
            if (t == null) throw new Exception("java.lang.ClassNotFoundException: " + name);
            return t;
        }

        static object[] Unwrap(object[] args)
        {
            return (args ?? new object[0]).Select(a => a is AndroidJavaObject j ? j.instance : a).ToArray();
        }

        object Invoke(string method, bool isStatic, object[] args)
        {
            args = Unwrap(args);
            BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            // Methods are matched by name and argument count only, unlike Unity, which picks the
            // Java method by a signature built from the argument types.
            MethodInfo m = type.GetMethods(flags).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + type.FullName + "." + method);
            ParameterInfo[] ps = m.GetParameters();
            for (int i = 0; i < args.Length; i++)
                if (args[i] != null && !ps[i].ParameterType.IsInstanceOfType(args[i]))
                    args[i] = Convert.ChangeType(args[i], ps[i].ParameterType);
            try { return m.Invoke(isStatic ? null : instance, args); }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
        }

        static T As<T>(object v)
        {
            if (v == null) return default(T);
            if (typeof(T) == typeof(AndroidJavaObject) && !(v is AndroidJavaObject)) return (T)(object)new AndroidJavaObject(v.GetType(), v);
            return v is T t ? t : (T)Convert.ChangeType(v, typeof(T));
        }

        public void Call(string method, params object[] args) { Invoke(method, false, args); }
        public T Call<T>(string method, params object[] args) { return As<T>(Invoke(method, false, args)); }
        public void CallStatic(string method, params object[] args) { Invoke(method, true, args); }
        public T CallStatic<T>(string method, params object[] args) { return As<T>(Invoke(method, true, args)); }
        public T GetStatic<T>(string field)
        {
            MemberInfo m = type.GetMember(field, BindingFlags.Public | BindingFlags.Static).FirstOrDefault();
            object v = m is FieldInfo f ? f.GetValue(null) : m is PropertyInfo p ? p.GetValue(null) : null;
            if (m == null) throw new Exception("java.lang.NoSuchFieldError: " + type.FullName + "." + field);
            return As<T>(v);
        }
        /// <summary>
        /// Empty here; in Unity, Dispose releases the reference to the Java object.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(FindClass(className), null) { }
    }

    public static class AndroidBridge
    {
        /// <summary>
        /// The Java side's UnitySendMessage: on a later frame, calls the method with the text on
        /// the active game object of that name.
        /// </summary>
        public static void UnitySendMessage(string objectName, string method, string message)
        {
            Engine.Post(() =>
            {
                GameObject go = Engine.Objects().FirstOrDefault(g => g.name == objectName && g.activeInHierarchy);
                if (go == null) Debug.LogError("UnitySendMessage: no game object named " + objectName);
                else go.SendMessage(method, message);
            });
        }
    }
}
