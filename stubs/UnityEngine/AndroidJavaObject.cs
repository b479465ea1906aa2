// Unity stand-in (stubs/): AndroidJavaObject for the Android device (this machine is none): it keeps nothing, calls do
// nothing, and calls returning a value return default(T).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }

        public T Call<T>(string methodName, params object[] args) { return default(T); }

        public void CallStatic(string methodName, params object[] args) { }

        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }

        public void Dispose() { }
    }
}
