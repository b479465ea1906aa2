/*
 * Sets a fixed text and its TextAsKey mode on a text object. OrderExecutionStart looks up the live
 * PlaneTextObject through ComponentManager using the configured object's ArchitectureComponentID,
 * writes Text and TextAsKey to it and records S0. It records S1 instead when the reference is
 * null, the ID is not found or the found object is not a PlaneTextObject. OrderExecutionFinish
 * returns that stored slot.
 */
using UnityEngine;

public class SetTextLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private PlaneTextObject _planeTextObject;

    /// <summary>
    /// Defaults to empty and the setter drops null, so Text is never null when it is written to the
    /// target.
    /// </summary>
    [SerializeField]
    private string _text = string.Empty;

    /// <summary>
    /// True by default, so a new node treats Text as a localisation key until this is cleared.
    /// </summary>
    [SerializeField]
    private bool _textAsKey = true;

    /// <summary>
    /// Stays S1 until Start succeeds, so a node that has not run reports the failure slot.
    /// </summary>
    private NodeSlotsFlags _result = NodeSlotsFlags.S1;

    public PlaneTextObject PlaneTextObject
    {
        get
        {
            return this._planeTextObject;
        }

        set
        {
            this._planeTextObject = value;
        }
    }

    public string Text
    {
        get
        {
            return this._text;
        }

        set
        {
            if (value == null)
            {
                return;
            }
            this._text = value;
        }
    }

    public bool TextAsKey
    {
        get
        {
            return this._textAsKey;
        }

        set
        {
            this._textAsKey = value;
        }
    }

    public override Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(230f, 115f);
        }
    }

    public override Color NodeColor
    {
        get
        {
            return LogicGraphColorConstants.SetTextOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return "Set Text\nGeneral: Sets text and textaskey properties on specific component." + "\nGUI: TextObjectComponentID-TextObject we want to set text for, Text-text to set,TextAsKey-our text is localisation key." + "\nLODuration: Immediately." + "\nSlotsOut: S0-Successfully changed, S1-Not found.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // Each guard returns early with S1 and leaves the target untouched; the checks run in the
        // order reference, lookup, type.
        if (this.PlaneTextObject == null)
        {
            this._result = NodeSlotsFlags.S1;


            return;
        }
        PlaneObject component;

        if (!ComponentManager.RetrievePlaneObject(this.PlaneTextObject.ArchitectureComponentID, out component))
        {
            this._result = NodeSlotsFlags.S1;


            return;
        }
        PlaneTextObject textobject = component as PlaneTextObject;
        if (textobject == null)
        {
            this._result = NodeSlotsFlags.S1;


            return;
        }
        // Both values are written in the same run, so the target takes the node's text and key
        // mode as one pair.
        textobject.Text = this.Text;
        textobject.TextAsKey = this.TextAsKey;

        this._result = NodeSlotsFlags.S0;
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return this._result;
    }

    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();
        this.AvailableSignalsIN = NodeSlotsFlags.S0;
        this.AvailableSignalsOUT = (NodeSlotsFlags.S0 | NodeSlotsFlags.S1);
        this.OrderDuration = 0f;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        SetTextLogicOrder baseLogicOrder = ScriptableObject.CreateInstance<SetTextLogicOrder>();
        baseLogicOrder.LogicOrderID = this.LogicOrderID;
        baseLogicOrder.AvailableSignalsIN = this.AvailableSignalsIN;
        baseLogicOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
        baseLogicOrder.OrderDuration = this.OrderDuration;
        // The copy shares the PlaneTextObject reference, and Text passes through the setter that
        // ignores null.
        baseLogicOrder.PlaneTextObject = this.PlaneTextObject;
        baseLogicOrder.Text = this.Text;
        baseLogicOrder.TextAsKey = this.TextAsKey;
        return baseLogicOrder;
    }

    public override string ToString()
    {
        return "Set Text";
    }
}
