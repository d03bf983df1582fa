// Stand-in for Unity's bridge to the Java side, not the JNI: AndroidJavaClass and AndroidJavaObject
// call the C# class of the same full name by reflection, and the raw JNI calls reach the same
// objects through handles. Only the members that the game calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

#pragma warning disable CS8981
    public struct jvalue { public IntPtr l; }

    public class AndroidJavaObject : IDisposable
    {
        internal Type type;
        internal object obj;

        internal AndroidJavaObject(Type type, object obj) { this.type = type; this.obj = obj; }
        public AndroidJavaObject(string className, params object[] args)
        {
            type = Type.GetType(className);
            obj = Activator.CreateInstance(type, Java.Args(args));
        }

        public void Call(string method, params object[] args) { Java.Invoke(type, obj, method, args); }
        public void CallStatic(string method, params object[] args)
        {
            // Each static call is printed as a java line, which Unity does not do.
            Engine.Say("java: " + type.Name + "." + method + "(" + Java.Text(args) + ")");
            Java.Invoke(type, null, method, args);
        }

        /// <summary>
        /// The field is always wrapped in an AndroidJavaObject, whatever T is, while Unity returns
        /// primitive and string fields as plain values.
        /// </summary>
        public T GetStatic<T>(string field)
        {
            object value = type.GetField(field).GetValue(null);
            return (T)(object)new AndroidJavaObject(value.GetType(), value);
        }

        public IntPtr GetRawClass() => Java.Handle(type);
        public IntPtr GetRawObject() => Java.Handle(obj);
        public void Dispose() { obj = null; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(Type.GetType(className), null) { }
    }

    public static class AndroidJNIHelper
    {
        /// <summary>
        /// The signature is ignored and the method is found by name alone, while Unity looks it up
        /// by name and signature.
        /// </summary>
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) =>
            Java.Handle(((Type)Java.At(javaClass)).GetMethod(methodName));

        public static jvalue[] CreateJNIArgArray(object[] args) =>
            Java.Args(args).Select(a => new jvalue { l = Java.Handle(a) }).ToArray();
        public static void DeleteJNIArgArray(object[] args, jvalue[] jniArgs) { }
    }

    public static class AndroidJNI
    {
        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args) =>
            Java.Handle(((MethodInfo)Java.At(methodID)).Invoke(Java.At(obj), args.Select(a => Java.At(a.l)).ToArray()));
    }

    // What the stand-ins share: the handle table and how Java would print a value.
    public static class Java
    {
        static List<object> handles = new List<object>();

        internal static IntPtr Handle(object o)
        {
            if (o == null) return IntPtr.Zero;
            handles.Add(o);
            return handles.Count;
        }

        internal static object At(IntPtr p) => p == IntPtr.Zero ? null : handles[(int)p - 1];
        internal static object[] Args(object[] args) => args.Select(a => a is AndroidJavaObject j ? j.obj : a).ToArray();

        internal static void Invoke(Type type, object target, string method, object[] args)
        {
            type.GetMethods().First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, Args(args));
        }

        public static string Text(object[] values) => string.Join(", ", Args(values).Select(Text));
        public static string Text(object value) => value == null ? "null"
            : value is double d ? d.ToString(d % 1 == 0 ? "0.0" : "R", CultureInfo.InvariantCulture)
            : value.ToString();
    }
}
