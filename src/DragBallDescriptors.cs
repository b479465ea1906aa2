/*
 * Serializable data for a ball-dragging puzzle. A descriptor ties a ball object to start and end
 * coordinates, a correct window, a start position and a list of associated items by ID. The
 * current descriptor carries one descriptor's position, kept within 0..1.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class DragBallDescriptor
{
    public string itemID = string.Empty;
    public PlaneTextureObject ballItem;
    public Vector2 startBallCoords;
    public Vector2 endBallCords;
    public float ballItemMoveUnits = 0.001f;
    public float correctPositionStart;
    public float correctPositionEnd = 1f;
    public PlaneTextureObject correctPositionIndicator;
    public float GameStartPos = 0.5f;
    
    public List<DragBallAssociation> _associations = new List<DragBallAssociation>();

    public List<DragBallAssociation> Associations
    {
        // Recreated when null, so callers can iterate without a null check.
        get 
        {
            if(_associations == null)
            {
                _associations = new List<DragBallAssociation>();
            }
            return _associations;
        }
        set { _associations = value;    }
    }

}
[Serializable]
public class DragBallAssociation 
{
    public string associatedItemID      =   string.Empty;
    public float moveUnits              =   0.001f;
    public bool moveOppositeToDrag;
}
[Serializable]
public class DragBallCurrentDescriptor
{
    public DragBallDescriptor dragBallDesscriptor;
    public float clampedPosition = 0.5f;
    public float ClampedPosition
    {
        get { return clampedPosition; }
        // Writes through ClampedPosition are clamped into 0..1, so 1.3 becomes 1 and -0.2 becomes
        // 0; the public field itself is not clamped.
        set { clampedPosition = Mathf.Clamp01(value); }
    }
}
