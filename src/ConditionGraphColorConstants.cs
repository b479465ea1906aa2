/*
 * Two node colours, parsed once from RGB text, between which ConditionGraphNode.NodeColor picks by
 * fulfilment.
 */
using UnityEngine;


public static class ConditionGraphColorConstants
{
    public static readonly Color ConditionGraphNodeColorDefault = ColorUtil.FromRGBText("RGB(239,255,191)");
    public static readonly Color ConditionGraphNodeColorFullfiled = ColorUtil.FromRGBText("RGB(231,255,29)");
}
