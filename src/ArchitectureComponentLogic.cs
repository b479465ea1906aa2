/*
 * Runs timed logic orders for one component. ExecuteLogicOrder starts an order and either finishes
 * it at once or queues it with its duration. Update advances every queued order each frame, drops
 * entries whose order reference has become null, and passes expired ones to the overridable
 * ExecutionLogicOrderFinished hook with the flags their finish returns. The component is
 * identified by an ID plus an integer index, so several instances can share one ID. Event
 * handling, saving and loading are empty virtual hooks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;




/// <summary>
/// Base for logic mechanics. It has only links to logic orders and handling with them.
/// So It has ID defined. This ID has extension of Index ID: This will
/// enable using these class instances in list and don not broke
/// requests over defined ID - id by unique ID IndexID. This provides structure
/// that requests will be unique and without any mistake. IndexID is not made because
/// of safety, it is simply because nature - share one component logic between two instances.
/// If we have hundreds of machine on the factory that have this component on it, we just defines this
/// logic component once and attach multiple instances.
/// </summary>
[Serializable]
public class ArchitectureComponentLogic : MonoBehaviour
{

    /// <summary>
    /// ID of the architecture component to which this logic belongs.
    /// </summary>
    [SerializeField]
    private string _architectureComponentID;

    /// <summary>
    /// Tells apart instances that share one ID. Any int is accepted, and no uniqueness is enforced
    /// here.
    /// </summary>
    [SerializeField]
    private int _architectureComponentIDIndex;

    /// <summary>
    /// Allow multiple instances of this logic mechanism?
    /// </summary>
    [SerializeField]
    private bool _allowMultipleInstances;

    /// <summary>
    /// Orders still running. The field is private and not marked for serialization, so Unity does
    /// not keep it and it starts empty after loading.
    /// </summary>
    private List<LogicOrderTimes> _logicOrdersList = new List<LogicOrderTimes>();


    /// <summary>
    /// Accessing logic orders in this mechanism.
    /// </summary>
    public List<LogicOrderTimes> LogicOrdersList
    {
        get
        {
            return this._logicOrdersList;
        }
        private set
        {

            //can't be null or empty. logic orders have to be in this list all time.
            if (value == null) { return; }

            this._logicOrdersList = value;
        }
    }

    #region properties
    /// <summary>
    /// Architecture component to which this logic is.
    /// </summary>
    public string ArchitectureComponentID
    {
        get
        {
            return _architectureComponentID;
        }
        set
        {
            // Null or empty assignments are ignored, so the ID can be changed but never cleared
            // through this property.
            if (string.IsNullOrEmpty(value)) { return; }
            _architectureComponentID = value;
        }
    }

    /// <summary>
    /// Example: ID "Valve" with index 2 gives "Valve[2]", and ArchitectureComponentIDI gives just
    /// "[2]".
    /// </summary>
    public string ArchitectureComponentIDWithIDI { get { return this._architectureComponentID + "[" + this._architectureComponentIDIndex.ToString() + "]"; } }

    public string ArchitectureComponentIDI { get { return "[" + this._architectureComponentIDIndex.ToString() + "]"; } }


    /// <summary>
    /// Index ID of node. Index ID of node is extension to ID.
    /// This will enable using these class instances in list and don not broke
    /// requests over defined ID - id by unique ID IndexID. This provides structure
    /// that requests will be unique and without any mistake.
    /// </summary>
    public int ArchitectureComponentIDIndex
    {
        get
        {
            return this._architectureComponentIDIndex;
        }
        set
        {
            this._architectureComponentIDIndex = value;
        }
    }


    /// <summary>
    /// Allow multipple instances of the same mechanism with same ID. This is better option. There are for sure many instances of the same device in the view of device utility. For sure there could by many instances of the same logic only with different conditions coded in logic orders conditions.
    /// </summary>
    public bool AllowMultipleInstances { get { return this._allowMultipleInstances; } set { _allowMultipleInstances = value; } }

    #endregion

    #region private and public methods

    #region MonoBehaviorMessages

    public virtual void Update()
    {
        // Walks by index because entries are removed mid-loop. Each removal steps i back so the
        // next entry is not skipped.
        for (int i = 0; i < this.LogicOrdersList.Count; i++)
        {
            //check is here is still valid logic order
            if (this.LogicOrdersList[i].LogicOrder == null)
            {
                //if not remove from the list
                this.LogicOrdersList.RemoveAt(i);
                //fix all them without wrong references.
                --i;

                continue;
            }

            // The order's own update runs before its timer advances. After both, an expired entry
            // is taken out of the list first and only then finished, so the finish call and the
            // hook run with the list already updated and the index corrected.
            this.LogicOrdersList[i].LogicOrder.OrderExecutionUpdate(Time.deltaTime);
            this.LogicOrdersList[i].Update(Time.deltaTime);

            //check if it is expired
            if (this.LogicOrdersList[i].IsExpired())
            {
                //make reference holder
                BaseLogicOrder expiredReference = this.LogicOrdersList[i].LogicOrder;
                //remove from list
                this.LogicOrdersList.RemoveAt(i);
                //fix all them without wrong references.
                --i;

                //and perfom execution on class
                this.ExecutionLogicOrderFinished(expiredReference, expiredReference.OrderExecutionFinish());

            }
        }
    }

    public virtual void Start()
    {
    }

    public virtual void NewEvent(BaseLogicEvent logicEvent)
    {
    }

    #endregion
    /// <summary>
    /// Execute logic order and start compute new duration changer value.
    /// </summary>
    /// <param name="logicOrder"></param>
    /// <param name="signalINFlags"></param>
    public virtual void ExecuteLogicOrder(BaseLogicOrder logicOrder, NodeSlotsFlags signalINFlags = 0)
    {

        if (logicOrder == null) { return; }

        // The start time is Time.time. The incoming flags and this component are passed to the
        // order.
        logicOrder.OrderExecutionStart(Time.time, signalINFlags, this);

        // An order with a duration above zero is queued and finished later by Update. A zero or
        // negative duration finishes within this call, so the hook runs before ExecuteLogicOrder
        // returns.
        if (logicOrder.OrderDuration > 0)
        {
            this.LogicOrdersList.Add(new LogicOrderTimes(logicOrder, Time.time, logicOrder.OrderDuration));

        }
        else
        {
            this.ExecutionLogicOrderFinished(logicOrder, logicOrder.OrderExecutionFinish());
        }
    }


    /// <summary>
    /// Empty here. Overrides receive each finished order together with the output flags its
    /// OrderExecutionFinish returned.
    /// </summary>
    protected virtual void ExecutionLogicOrderFinished(BaseLogicOrder logicOrder, NodeSlotsFlags signalOUTFlags = 0)
    {

    }

    /// <summary>
    /// Remove logic orders from LogicOrderList if logic oder ID is in LOIDList.
    /// This is called i. e. when file data are loaded and we need kill all logic orders which are not wanted anymore.
    /// </summary>
    /// <param name="LOIDList"></param>
    public void RemoveFromLogicOrderListByLOID(params int[] LOIDList)
    {

        // A null ID list does nothing. Matching orders are dropped without their finish being
        // called, and null entries or entries with a null order are dropped too.
        if (LOIDList == null) { return; }


        //iterate orders
        for (int i = 0; i < this.LogicOrdersList.Count; i++)
        {
            if (this.LogicOrdersList[i] == null || this.LogicOrdersList[i].LogicOrder == null)
            {
                this.LogicOrdersList.RemoveAt(i);
                --i;
                continue;
            }

            if (this.IsInList(LOIDList, this.LogicOrdersList[i].LogicOrder.LogicOrderID))
            {
                this.LogicOrdersList.RemoveAt(i);
                --i;
                continue;

            }
        }
    }



    /// <summary>
    /// Linear scan over the array. The only caller has already returned on a null array.
    /// </summary>
    private bool IsInList(int[] list, int item)
    {
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i] == item) { return true; }
        }

        return false;
    }

    #region Save Load Methods


    /// <summary>
    /// By calling this the component logic will load from string array which was making through save persistent data in save persistent data method. format of the array must be same as in save persistent data.
    /// </summary>
    /// <param name="dataHolders"></param>
    public virtual void LoadObjectFromSavedData(string[] dataHolders)
    {

    }


    /// <summary>
    /// Save into string[] array. Make whatever you persistently want about yourself.
    /// </summary>
    /// <returns></returns>
    public virtual string[] GetObjectDataForSaving()
    {

        // The default has nothing to save and returns null, so callers receive null unless a
        // derived class overrides this.
        return null;
    }

    #endregion



    #endregion
}
