/// <summary>
/// Edge type that SceneDefinitionGraph accepts; it adds nothing to BaseGraphEdge.
/// </summary>
public class SceneDefinitionGraphEdge : BaseGraphEdge {
	public SceneDefinitionGraphEdge () : base() { }
}
