/*
 * Serializable setup data for one special item, with only fields and no behaviour. It holds an ID
 * and, for a first and a second phase, the scene and panel objects plus a texture and offset. It
 * also holds a first-phase flag and signal name, and for each of three hob items the item object,
 * text object, text key and cross-line object.
 */
using System;
using UnityEngine;

[Serializable]
public class HOBAnd4ItemsSpecialItemDescriptor
{
    public string itemID;

    public PlaneTextureObject firstPhaseSceneItem;
    public PlaneTextureObject firstPhasePanelItem;
    public Texture2D firstPhaseItemTexture;
    public Vector2 firstPhaseItemTextureOffset;

    public PlaneTextureObject secondPhasePanelItem;
    public PlaneTextureObject secondPhaseSceneItem;
    public Texture2D secondPhaseItemTexture;
    public Vector2 secondPhaseItemTextureOffset;

    /// <summary>
    /// This is the only field with a non-default initial value, so a newly created descriptor
    /// starts with this flag set to true.
    /// </summary>
    public bool noGraphicChangeOnFirstPhaseDone = true;
    public string signalWhenFirstPhaseDone;

    public PlaneTextureObject hobItem1Object;
    public PlaneTextObject hobItem1Text;
    public string hobItem1TextKey;
    public PlaneTextureObject hobItem1CrossLine;

    public PlaneTextureObject hobItem2Object;
    public PlaneTextObject hobItem2Text;
    public string hobItem2TextKey;
    public PlaneTextureObject hobItem2CrossLine;

    public PlaneTextureObject hobItem3Object;
    public PlaneTextObject hobItem3Text;
    public string hobItem3TextKey;
    public PlaneTextureObject hobItem3CrossLine;
}
