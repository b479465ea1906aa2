/// <summary>
/// Wraps a Unity AndroidJavaObject behind the plugin's IJavaObject interface, passing instance and
/// static calls through with their arguments and return types unchanged. Initialize must run first,
/// because it creates the Java object from a class name and constructor arguments; until then every
/// Call, CallStatic and Dispose has no object to use.
/// </summary>
public class SPluginsAndroidJavaObjectImpl : SPlugins.MovieTexture.IJavaObject
{

    private UnityEngine.AndroidJavaObject _javaObject;

    public SPluginsAndroidJavaObjectImpl()
    {
    }

    public void Initialize(string className_, params object[] args_)
    {
        _javaObject = new UnityEngine.AndroidJavaObject(className_, args_);
    }

    public ReturnType Call<ReturnType>(string methodName_, params object[] args_)
    {
        return _javaObject.Call<ReturnType>(methodName_, args_);
    }

    public void Call(string methodName_, params object[] args_)
    {
        _javaObject.Call(methodName_, args_);
    }

    public void CallStatic(string methodName_, params object[] args_)
    {
        _javaObject.CallStatic(methodName_, args_);
    }

    public ReturnType CallStatic<ReturnType>(string methodName_, params object[] args_)
    {
        return _javaObject.CallStatic<ReturnType>(methodName_, args_);
    }


    public void Dispose()
    {
        _javaObject.Dispose();
    }
}
