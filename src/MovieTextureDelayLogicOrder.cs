/*
 * A logic-graph node that only waits, taking its delay from the length of a chosen movie texture.
 * Assigning MovieTextureObject sets OrderDuration to the movie length, and OrderExecutionStart
 * does nothing, so the delay rests entirely on that duration. The node always ends on S0.
 */
using System.Xml.Serialization;
using UnityEngine;

public class MovieTextureDelayLogicOrder : BaseGUILogicOrder {
    [SerializeField]
    private PlaneMovieTextureObject _movieTexureObject = null;

    public PlaneMovieTextureObject MovieTextureObject {
        get {
            return _movieTexureObject;
        }

        set {
            _movieTexureObject = value;
            // For example, a 12.5-second movie gives an OrderDuration of 12.5, and null gives zero
            // delay. The value is read once at assignment, not each time the node runs.
            OrderDuration = value == null ? 0f : value.GetMovieTextureDuration();
        }
    }

    public override Vector2 PrefferedGUISIze {
        get {
            return new Vector2(230, 70);
        }
    }

    public override Color NodeColor {
        get {
            return LogicGraphColorConstants.MovieTextureDelayLogicOrderColor;
        }
    }

    public override string GetHelpString() {
        return
            "Delay\n" +
            "General:  Puts delay into logig graph path.\n" +
            "GUI: Delay: as duration in movie texture.\n" +
            "LODuration: The same as Delay value.\n" +
            "SlotsOut: S0-Always.";
    }

    /// <summary>
    /// Intentionally empty: the wait is expressed only through OrderDuration.
    /// </summary>
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic) {
    }

    public override NodeSlotsFlags OrderExecutionFinish() {
        return NodeSlotsFlags.S0;
    }

    public override void InitialiseLogicOrder() {
        // OrderDuration is not touched here, so a duration already set through MovieTextureObject
        // is kept.
        this.AvailableSignalsIN = NodeSlotsFlags.S0;
        this.AvailableSignalsOUT = NodeSlotsFlags.S0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder() {
        MovieTextureDelayLogicOrder copyOrder;
        copyOrder = ScriptableObject.CreateInstance<MovieTextureDelayLogicOrder>();
        copyOrder.LogicOrderID = this.LogicOrderID;
        copyOrder.AvailableSignalsIN = this.AvailableSignalsIN;
        copyOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
        // Going through the property rather than the field makes the copy recompute its own
        // OrderDuration from the same movie.
        copyOrder.MovieTextureObject = this.MovieTextureObject;
        return copyOrder;
    }

    public override string ToString() {
        return "DELAY Movie Texure";
    }
}
