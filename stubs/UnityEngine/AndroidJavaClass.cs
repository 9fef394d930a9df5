// Stand-in for the Unity engine's AndroidJavaClass (UnityEngine): calls static methods of the C# stand-in whose full name is the Java class name.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        readonly string className;
        readonly Type type;

        public AndroidJavaClass(string className)
        {
            this.className = className;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                if ((type = a.GetType(className)) != null) break;
        }

        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)Call(methodName, args); }

        object Call(string methodName, object[] args)
        {
            if (type == null) throw new TypeLoadException("No stand-in class " + className);
            // Picks the first static method with this name and argument count, ignoring argument
            // types, whereas Unity picks the Java overload from them.
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (m.Name == methodName && m.GetParameters().Length == args.Length)
                    return m.Invoke(null, BindingFlags.DoNotWrapExceptions, null, args, null);
            throw new MissingMethodException(className, methodName);
        }
    }
}
