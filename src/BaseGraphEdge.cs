/*
 * Describes one connection between two nodes: which node sits at each end, whether that end
 * attaches through the node's IN or OUT slots, and which single slot flag it uses. The endpoint
 * fields have private setters and change only through EdgeSetup, which stores them only after
 * EdgeAlowed accepts them, so a rejected setup leaves the edge as it was. EdgeIsCorrect reruns the
 * same check against the stored values, which catches nodes whose slot sets changed after the edge
 * was made. Subclasses can tighten the rules by overriding EdgeAlowed.
 */
using System;
using UnityEngine;

public abstract class BaseGraphEdge : BaseGraphPart
{
    [SerializeField]
    private BaseGraphNode _startNode;

    [SerializeField]
    private BaseGraphNode _endNode;

    [SerializeField]
    private bool _startNodeConnectedToINSlots;
    [SerializeField]
    private bool _endNodeConnectedToINSlots;

    [SerializeField]
    private NodeSlotsFlags _startNodeSlotConnection;
    [SerializeField]
    private NodeSlotsFlags _endNodeSlotConnection;

    [SerializeField]
    private BaseGraph _graphReference;

    public BaseGraphNode EndNode
    {
        get
        {
            return _endNode;
        }
        private set
        {
            _endNode = value;
        }
    }

    public BaseGraphNode StartNode
    {
        get
        {
            return _startNode;
        }
        private set
        {
            _startNode = value;
        }
    }

    public bool StartNodeConnectedToINSlots
    {
        get
        {
            return _startNodeConnectedToINSlots;
        }
        private set
        {
            _startNodeConnectedToINSlots = value;
        }
    }

    public bool EndNodeConnectedToINSlots
    {
        get
        {
            return _endNodeConnectedToINSlots;
        }
        private set
        {
            _endNodeConnectedToINSlots = value;
        }
    }

    public NodeSlotsFlags StartNodeSlotConnection
    {
        get
        {
            return _startNodeSlotConnection;
        }
        private set
        {
            _startNodeSlotConnection = value;
        }
    }

    public NodeSlotsFlags EndNodeSlotConnection
    {
        get
        {
            return _endNodeSlotConnection;
        }
        private set
        {
            _endNodeSlotConnection = value;
        }
    }

    public BaseGraph GraphReference
    {
        get
        {
            return _graphReference;
        }
        set
        {
            // Null is ignored, so once set the reference can be replaced but not cleared.
            if (value == null)
            {
                return;
            }
            _graphReference = value;
        }
    }

    /// <summary>
    /// True for values with exactly one bit set: 4 gives 4 &amp; 3 = 0, so true; 6 gives 6 &amp; 5
    /// = 4, so false; 0 is excluded explicitly.
    /// </summary>
    protected bool IsPowerOfTwo(int x)
    {
        return (x != 0) && ((x & (x - 1)) == 0);
    }

    public bool EdgeIsCorrect()
    {
        return this.EdgeAlowed(StartNode, StartNodeConnectedToINSlots, StartNodeSlotConnection,
                               EndNode, EndNodeConnectedToINSlots, EndNodeSlotConnection);
    }
   
    /// <summary>
    /// Equality is sealed to the base behaviour so subclasses cannot change it; List.Remove in
    /// BaseGraph finds edges through Equals.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public sealed override bool Equals(System.Object o)
    {
        return base.Equals(o);
    }

    public bool EdgeSetup(BaseGraphNode startNode, bool startNodeConnectedToINSlots, NodeSlotsFlags startNodeSlotConnection, 
                          BaseGraphNode endNode, bool endNodeConnectedToINSlots, NodeSlotsFlags endNodeSlotConnection)
    {
        if (!this.EdgeAlowed(startNode, startNodeConnectedToINSlots, startNodeSlotConnection,
                        endNode, endNodeConnectedToINSlots, endNodeSlotConnection))
        {
            return false;
        }
        StartNode = startNode;
        EndNode = endNode;
        StartNodeConnectedToINSlots = startNodeConnectedToINSlots;
        EndNodeConnectedToINSlots = endNodeConnectedToINSlots;
        StartNodeSlotConnection = startNodeSlotConnection;
        EndNodeSlotConnection = endNodeSlotConnection;
        return true;
    }

    /// <summary>
    /// Rejects missing nodes and self-loops, then requires one end on IN slots and the other on OUT
    /// slots, so IN-to-IN and OUT-to-OUT both fail. Each slot value must be a single flag, and that
    /// flag must be present in the IN or OUT set that its node offers on the chosen side.
    /// </summary>
    protected virtual bool EdgeAlowed(BaseGraphNode startNode, bool startNodeConnectedToINSlots, NodeSlotsFlags startNodeSlotConnection,
                        BaseGraphNode endNode, bool endNodeConnectedToINSlots, NodeSlotsFlags endNodeSlotConnection)
    {
        if (startNode == null)
        {
            return false;
        }

        if (endNode == null)
        {
            return false;
        }

        if (startNode == endNode)
        {
            return false;
        }

        if (startNodeConnectedToINSlots == endNodeConnectedToINSlots)
        {
            return false;
        }

        if (!IsPowerOfTwo((int)startNodeSlotConnection))
        {
            return false;
        }

        if (!IsPowerOfTwo((int)endNodeSlotConnection))
        {
            return false;
        }

        // Masking leaves the flag unchanged only if the node offers it; a flag missing from the
        // node's set masks to zero and fails.
        if (startNodeConnectedToINSlots)
        {
            if ((startNode.SlotsIN & startNodeSlotConnection) != startNodeSlotConnection)
            {
                return false;
            }
        }
        else if ((startNode.SlotsOUT & startNodeSlotConnection) != startNodeSlotConnection)
        {
            return false;
        }

        if (endNodeConnectedToINSlots)
        {
            if ((endNode.SlotsIN & endNodeSlotConnection) != endNodeSlotConnection)
            {
                return false;
            }
        }
        else if ((endNode.SlotsOUT & endNodeSlotConnection) != endNodeSlotConnection)
        {
            return false;
        }

        return true;
    }

    public void SetGraphreference(BaseGraph graphReference)
    {
        if (graphReference == null)
        {
            return;
        }
        this.GraphReference = graphReference;
    }
}
