// Stand-in for the SPlugins movie-texture plug-in (outside code that can't be had), written from its callers
// SPluginsMovieTexture and SPluginsAndroidJavaObjectImpl, not the maker's code.
using UnityEngine;

namespace SPlugins.MovieTexture
{
    /// <summary>
    /// On Start takes its Java object (on Android) or its editor proxy (elsewhere) from the subclass,
    /// and reads the native movie texture ID.
    /// </summary>
    public abstract class AbstractMovieTextureComponent : MonoBehaviour
    {
        protected abstract IJavaObject InstanceJavaObject();
        protected abstract IEditorMovieTextureProxy InstanceEditorMovieTexture();
        protected abstract int GetNativeMovieTexutreID();

        private void Start()
        {
            if (Application.platform == RuntimePlatform.Android)
                InstanceJavaObject();
            else
                InstanceEditorMovieTexture();
            GetNativeMovieTexutreID();
        }
    }
}
