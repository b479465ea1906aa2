// Stand-in for the SPlugins movie-texture plug-in (outside code that can't be had), written from its callers
// SPluginsMovieTexture and SPluginsAndroidJavaObjectImpl, not the maker's code.
namespace SPlugins.MovieTexture
{
    /// <summary>What the component uses in place of the Java object when not on Android; its callers use no member of it.</summary>
    public interface IEditorMovieTextureProxy
    {
    }
}
