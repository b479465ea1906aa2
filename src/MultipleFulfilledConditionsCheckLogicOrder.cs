/*
 * Logic-graph node that reports S0 only when every configured condition graph node has
 * ConditionFulfilled set. Two parallel arrays, graphs and nodes, are sized together by
 * NumberOfChecks, which is clamped to 1..25. Their getters create both arrays with one slot when
 * none has been serialized. OrderExecutionStart walks the checks in order and records S1 on the
 * first missing graph, missing node (which also logs a warning) or unfulfilled condition.
 * OrderExecutionFinish returns the recorded value. The graph entry is only tested for null; the
 * condition state comes from the node.
 */
using System.Linq;
using UnityEngine;


public class MultipleFulfilledConditionsCheckLogicOrder : BaseGUILogicOrder
{
	[SerializeField]
	private ConditionGraph[] _selectedConditionGraphs;

	[SerializeField]
	private ConditionGraphNode[] _conditionGraphNodes;

	[SerializeField]
	private int _numberOfChecks = 1;

	/// <summary>
	/// Reset at the start of every OrderExecutionStart, so no outcome carries over between runs.
	/// </summary>
	private NodeSlotsFlags _result;

	public MultipleFulfilledConditionsCheckLogicOrder()
	{
		;
	}

	public int NumberOfChecks
	{
		get{ return _numberOfChecks; }
		set
		{
			// The lower bound keeps at least one check; for example, 0 becomes 1 and 40 becomes
			// 25.
			int clampedValue = Mathf.Clamp(value, 1, 25);

			// If either array is null, both are recreated empty, and any entries in the other
			// array are discarded.
			if(_selectedConditionGraphs == null || _conditionGraphNodes == null)
			{
				_numberOfChecks = clampedValue;
				SelectedConditionGraphs = new ConditionGraph[_numberOfChecks];
				ConditionGraphNodes = new ConditionGraphNode[_numberOfChecks];
			}
			else
			{
				// An unchanged count with existing arrays returns early, so the selected graphs
				// and nodes are not reallocated.
				if(clampedValue == _numberOfChecks)
					return;

				_numberOfChecks = clampedValue;

				ConditionGraph[] oldConditionGraphs = SelectedConditionGraphs;
				SelectedConditionGraphs = new ConditionGraph[_numberOfChecks];
				// When resizing, only the leading entries survive; shrinking from 3 to 2 drops the
				// third graph and the third node.
				int minLength = Mathf.Min(oldConditionGraphs.Length, SelectedConditionGraphs.Length);
				for(int i = 0; i < minLength; i++)
				{
					SelectedConditionGraphs[i] = oldConditionGraphs[i];
				}

				ConditionGraphNode[] oldConditionGraphNode = ConditionGraphNodes;
				ConditionGraphNodes = new ConditionGraphNode[_numberOfChecks];
				minLength = Mathf.Min(oldConditionGraphNode.Length, ConditionGraphNodes.Length);
				for(int i = 0; i < minLength; i++)
				{
					ConditionGraphNodes[i] = oldConditionGraphNode[i];
				}
			}


		}
	}

	public ConditionGraph[] SelectedConditionGraphs
	{
		get
		{
			if(_selectedConditionGraphs == null)
			{
				// Sets the count to 1 and allocates one empty slot in both arrays, so neither
				// getter returns null.
				this.NumberOfChecks = 1;
			}
			return _selectedConditionGraphs;
		}

		private set
		{
			_selectedConditionGraphs = value;
		}
	}

	public ConditionGraphNode[] ConditionGraphNodes
	{
		get
		{
			if(_conditionGraphNodes == null)
			{
				this.NumberOfChecks = 1;
			}
			return _conditionGraphNodes;
		}

		private set
		{
			_conditionGraphNodes = value;
		}
	}

	public override Vector2 PrefferedGUISIze
	{
		get
		{
			return new Vector2(230, 150);
		}
	}

	public override Color NodeColor
	{
		get
		{
			return LogicGraphColorConstants.MultipleConditionsFulfilledCheckLogicOrdersColor;
		}
	}

	public override string GetHelpString()
	{
		return "Check Multiple Fulfilled conditions\n" +
			"General: \n" +
			"GUI .\n" +
			"LODuration: Immediately.\n" +
			"SlotsOut: S0 All conditions fulfilled , S1 Otherwise.";
	}

	public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		_result = NodeSlotsFlags.S0;
		// The loop is bounded by NumberOfChecks; the setter keeps both arrays at exactly that
		// length.
		for(int i = 0; i < NumberOfChecks; i ++)
		{
			// An empty graph slot fails the whole check immediately, without logging.
			if(SelectedConditionGraphs[i] == null)
			{
				_result = NodeSlotsFlags.S1;
				return;
			}

			if(ConditionGraphNodes[i] == null)
			{
				Debug.LogWarning("Condition graph nodes is null!  maybe you deleted node from the state graph and forgot to update logic graph.");
				_result = NodeSlotsFlags.S1;
				return;
			}

			// The first unfulfilled condition ends the scan; the remaining checks are not
			// evaluated.
			if(!ConditionGraphNodes[i].ConditionFulfilled)
			{
				_result = NodeSlotsFlags.S1;
				break;
			}
		}


	}

	public override NodeSlotsFlags OrderExecutionFinish()
	{
		return _result;
	}

	public override void InitialiseLogicOrder()
	{
		base.InitialiseLogicOrder();
		AvailableSignalsIN = NodeSlotsFlags.S0;
		AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;
		OrderDuration = 0f;
	}

	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
		var copy = ScriptableObject.CreateInstance<MultipleFulfilledConditionsCheckLogicOrder>();

		copy.LogicOrderID = this.LogicOrderID;
		copy.AvailableSignalsIN = this.AvailableSignalsIN;
		copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
		copy.OrderDuration = this.OrderDuration;

		// Setting the count first allocates fresh arrays; ToArray then replaces them with new
		// arrays that hold the same graph and node references.
		copy.NumberOfChecks = this.NumberOfChecks;
		copy.SelectedConditionGraphs = this.SelectedConditionGraphs.ToArray();
		copy.ConditionGraphNodes = this.ConditionGraphNodes.ToArray();

		return copy;
	}

	public override string ToString()
	{
		return "Multiple conditions check";
	}

}
