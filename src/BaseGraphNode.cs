/*
 * Base for graph nodes: holds the node's IN and OUT slot flag sets, a back-reference to its graph,
 * and its editor window rectangle and scroll position, all serialized. Edges check their slot
 * flags against SlotsIN and SlotsOUT, and the graph's ConsistencyCheck resizes NodeWinRect to
 * PrefferedGUISIze.
 */
using System;
using UnityEngine;

public abstract class BaseGraphNode : BaseGraphPart
{
    [SerializeField]
    private NodeSlotsFlags _slotsIN;
    [SerializeField]
    private NodeSlotsFlags _slotsOUT;
    [SerializeField]
    private BaseGraph _graphReference;
    [SerializeField]
    private Rect _nodeWinRect;
    [SerializeField]
    private Vector2 _scrollPosition;

    public virtual Vector2 ScrollPosition
    {
        get
        {
            return _scrollPosition;
        }
        set
        {
            _scrollPosition = value;
        }
    }

    public virtual NodeSlotsFlags SlotsIN
    {
        get
        {
            return _slotsIN;
        }
        set
        {
            _slotsIN = value;
        }
    }

    public virtual NodeSlotsFlags SlotsOUT
    {
        get
        {
            return _slotsOUT;
        }
        set
        {
            _slotsOUT = value;
        }
    }

    public BaseGraph GraphReference
    {
        get { return _graphReference; }
        set
        {
            if (value == null)
            {
                return;
            }
            _graphReference = value;
        }
    }

    public virtual Rect NodeWinRect
    {
        get
        {
            // A rect with zero width and height counts as unset and is replaced, and stored, with
            // one at the origin sized to PrefferedGUISIze.
            if ((_nodeWinRect.width == 0f) && (_nodeWinRect.height == 0f))
            {
                _nodeWinRect = new Rect(0f, 0f, PrefferedGUISIze.x, PrefferedGUISIze.y);
            }
            return _nodeWinRect;
        }
        set
        {
            // A rect with negative x or y is dropped entirely; its size is not checked.
            if (value.x < 0f)
            {
                return;
            }
            if (value.y < 0f)
            {
                return;
            }
            _nodeWinRect = value;
        }
    }

    public virtual Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(200f, 100f);
        }
    }

    public virtual Color NodeColor
    {
        get
        {
            return Color.white;
        }
    }

    public virtual string GetNodeHelp()
    {
        return "Node Help.";
    }


    /// <summary>
    /// Sealed to the base equality so subclasses cannot change it; List.Remove in BaseGraph uses
    /// Equals.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public sealed override bool Equals(System.Object o)
    {
        return base.Equals(o);
    }
}
