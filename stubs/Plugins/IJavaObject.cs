// Stand-in for the SPlugins movie-texture plug-in (outside code that can't be had), written from its callers
// SPluginsMovieTexture and SPluginsAndroidJavaObjectImpl, not the maker's code.
namespace SPlugins.MovieTexture
{
    /// <summary>A Java object on the device: created from a class name, then called by method name.</summary>
    public interface IJavaObject
    {
    }
}
