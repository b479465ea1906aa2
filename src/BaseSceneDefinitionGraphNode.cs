/// <summary>
/// Abstract node base that SceneDefinitionGraph requires before adding or removing a node.
/// </summary>
public abstract class BaseSceneDefinitionGraphNode : BaseGraphNode {
	protected BaseSceneDefinitionGraphNode () : base() { }
}
