/*
 * Node colours for scene definition graph nodes, default and active, parsed from RGB text.
 */
using UnityEngine;

public static class SceneDefinitionGraphColorConstants {
	public static readonly Color SceneDefinitionGraphNodeColorDefault = ColorUtil.FromRGBText("RGB(95,56,184)");
	public static readonly Color SceneDefinitionGraphNodeColorActive = ColorUtil.FromRGBText("RGB(148,102,251)");
}
