/// <summary>
/// The editor proxy SPluginsMovieTexture hands to the plugin when not running on Android. The
/// plugin's IEditorMovieTextureProxy interface asks for no members, so there is nothing to implement.
/// </summary>
public class SPluginsEditorMovieTextureFacadeImpl : SPlugins.MovieTexture.IEditorMovieTextureProxy
{
    public SPluginsEditorMovieTextureFacadeImpl()
    {
    }
}
