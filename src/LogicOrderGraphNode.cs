/*
 * Graph node that wraps one logic order and passes that order's size, slots, colour and help text
 * through to the graph. With no order attached it falls back to the base size and colour, empty
 * help and NIL slots.
 */
using UnityEngine;

public class LogicOrderGraphNode : BaseLogicGraphNode {
	/// <summary>
	/// Serialized so the attached order stays linked when the node asset is saved and reloaded.
	/// </summary>
	[SerializeField]
	private BaseGUILogicOrder _logicOrder;

	public LogicOrderGraphNode() : base() { }
	public override Vector2 PrefferedGUISIze { 
		get { 
			if (LogicOrder != null) {
				return LogicOrder.PrefferedGUISIze;
			} else {
				return base.PrefferedGUISIze;
			}
		}
	}
	public BaseGUILogicOrder LogicOrder { 
		get { return _logicOrder; } 
		set { _logicOrder = value;  }
	}
	public override NodeSlotsFlags SlotsIN {
		get { 
			if (LogicOrder != null) {
				return LogicOrder.AvailableSignalsIN;
			} 
			return NodeSlotsFlags.NIL;
		}
		// Assignments are ignored; the slots are always derived from the attached order.
		set { 
		}
	}
	public override NodeSlotsFlags SlotsOUT {
		get { 
			if (LogicOrder != null) {
				return LogicOrder.AvailableSignalsOUT;
			}
			return NodeSlotsFlags.NIL;
		}
		set { }
	}

	public override Color NodeColor {
		get {
			if (LogicOrder != null) {
				return LogicOrder.NodeColor;
			}
			return base.NodeColor;
		}
	}

	public override string GetNodeHelp() {
		if (LogicOrder == null) {
			return string.Empty;
		}
		return LogicOrder.GetHelpString();
	}

	public override string ToString() {
		// A missing order prints as "LO: null".
		return "LO: " + (LogicOrder == null ? "null" : LogicOrder.ToString());
	}
}
