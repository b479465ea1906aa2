// Unity stand-in (stubs/): AndroidJavaObject as plain state for the Android device (this machine is none); it keeps
// the Java class name and the names of the methods called on it. Calls returning a value return default(T).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public string className { get; private set; }

        /// <summary>The method names called on this object (Call and CallStatic), in order.</summary>
        public readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) { calls.Add(methodName); }

        public T Call<T>(string methodName, params object[] args) { calls.Add(methodName); return default(T); }

        public void CallStatic(string methodName, params object[] args) { calls.Add(methodName); }

        public T CallStatic<T>(string methodName, params object[] args) { calls.Add(methodName); return default(T); }

        public void Dispose() { }
    }
}
