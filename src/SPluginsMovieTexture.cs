/// <summary>
/// Movie texture component that gives the abstract base its Android Java wrapper and its editor
/// proxy implementation, and always reports -1 as the native texture ID.
/// </summary>
public class SPluginsMovieTexture : SPlugins.MovieTexture.AbstractMovieTextureComponent
{
	public SPluginsMovieTexture() : base() {}

    protected override SPlugins.MovieTexture.IJavaObject InstanceJavaObject()
	{
		return new SPluginsAndroidJavaObjectImpl();
	}

    protected override SPlugins.MovieTexture.IEditorMovieTextureProxy InstanceEditorMovieTexture()
    {
        return new SPluginsEditorMovieTextureFacadeImpl();
    }

    protected override int GetNativeMovieTexutreID()
	{
		return -1;
	}
}
