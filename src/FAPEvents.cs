/*
 * An abstract event hierarchy: BaseFapEvent extends BaseMinigameEvent, and FapHintClickEvent and
 * FapObjectActionEvent extend BaseFapEvent. Each constructor only passes the component logic on to
 * its base. Only the object-action event adds data of its own: a component ID and an object action
 * value.
 */
using System.Xml.Serialization;

public abstract class FapHintClickEvent : BaseFapEvent {

    #region constructors

    public FapHintClickEvent(ArchitectureComponentLogic logic) : base(logic) {
    }

    #endregion

    #region WriteToXml

    #endregion
}


public abstract class FapObjectActionEvent : BaseFapEvent {

    #region private fields

    private string _componentID = string.Empty;
    private FapObjectActionEnum _objectAction;

    #endregion

    #region public properties

    public FapObjectActionEnum ObjectAction {
        get { return _objectAction; }
        set { _objectAction = value; }
    }

    public string ComponentID {
        get { return _componentID; }
        set { _componentID = value; }
    }

    #endregion

    #region constructors

    public FapObjectActionEvent(
        ArchitectureComponentLogic logic,
        string componentID,
        FapObjectActionEnum objectAction) 
        : base(logic) {

        ComponentID = componentID;
        ObjectAction = objectAction;
        
    }

    /// <summary>
    /// Leaves ComponentID as an empty string and ObjectAction at the enum's default value unless
    /// they are set later through the properties.
    /// </summary>
    public FapObjectActionEvent(ArchitectureComponentLogic logic) : base(logic) { }

    #endregion

    #region WriteToXml

    #endregion

}



public abstract class BaseFapEvent : BaseMinigameEvent {

    #region public properties

    #endregion

    #region constructors

    public BaseFapEvent(ArchitectureComponentLogic logic) : base(logic) {
    }

    #endregion

    #region WriteToXml

    #endregion

}
