/*
 * Declares the value sets that the program's other code switches on: mouse buttons, per-minigame
 * player actions, inventory events, profile difficulty and removal results, blend modes, node slot
 * bit flags and audio categories. Most members take implicit values counting up from zero, while a
 * few enums set explicit values that shift their numbering.
 */
using System.Xml.Serialization;
using System;

[System.Serializable]
public enum MouseClickType {LeftClick, RightClick, MiddleClick, Pinch}
public enum BaseSwappingActionEnum {Click, Skip}
public enum ClockCoinActionEnum {Click, Skip}
public enum DriveDiskActionEnum {PickUpItemMoveBack, Skip}
/// <summary>
/// Members count from zero, so Egg1StateChange through Egg6StateChange are 0 to 5 and SkipGame is
/// 6.
/// </summary>
public enum EggSearchActionEnum {Egg1StateChange, Egg2StateChange, Egg3StateChange, Egg4StateChange, Egg5StateChange, Egg6StateChange, SkipGame }
public enum HangmanActionEnum {ObjectClick, SkipMinigame}
public enum MagicTreeActionEnum {innerRingClick, middleRingClick, outerRingClick, SkipGame}
public enum InventoryEventTypeEnum {InventorySlotClick, ClearInventoryHand, InventoryScroll, InventorySlotEnter, InventorySlotLeave }
public enum LockReleaseOnSumObjectActionEnum {SwitchClick, Skip}
public enum LogicManipulationTypeEnum {RemoveLogicOrders}
public enum MatchMinigameActionEnum {ObjectClick, SkipMinigame}
public enum BugFieldMinigameActionEnum {ObjectClick, SkipMinigame}
public enum ColoringMinigameActionEnum { PaintTool, FillArea, FillColor, SkipMinigame}
/// <summary>
/// The sixteen item clicks take values 0 to 15, and SkipGame follows as 16.
/// </summary>
public enum PadlockActionEnum {Item1Click, Item2Click, Item3Click, Item4Click, Item5Click, Item6Click, Item7Click, Item8Click, Item9Click, Item10Click, Item11Click, Item12Click, Item13Click, Item14Click, Item15Click, Item16Click, SkipGame}
public enum PickLockObjectActionEnum {CylinderClick, Skip}
public enum PipesMinigameActionEnum {ObjectClick, SkipMinigame}
/// <summary>
/// Starting at 1 makes Normal 2 and Expert 3, so zero, the default of an unset field, matches no
/// member.
/// </summary>
public enum ProfileDifficultyEnum {Casual = 1, Normal, Expert}
public enum ReconstructionActionEnum {TakeItemIntoHand, SnapToPlacePosition, LeavePlacePosition, ClickPosition, SkipGame}
public enum ReconstructionRotatedActionEnum {TakeItemIntoHand, SnapToPlacePosition, LeavePlacePosition, ClickPosition, EnterUnplacedObject, LeaveUnplacedObject, RotateClockWise, RotateCounterClockWise, SkipGame}
/// <summary>
/// Succefull is 1 and the three failure results follow as 2 to 4, so the default value 0 names no
/// result.
/// </summary>
public enum RemoveProfileResultEnum { Succefull = 1, EmptyName, CurrentlyActive, NotFound}
public enum RepeatingSequencesMinigameActionEnum {ObjectClick, SkipMinigame}
public enum RosetteMinigameActionEnum {RosetteRotation, SkipMinigame}
public enum SafeObjectActionEnum {HandleClick, Skip}
public enum SimpleSeqWithMixMinigameActionEnum {SequenceSegmentClick, SkipMinigame}
public enum SimpleSequenceMinigameActionEnum {SequenceSegmentClick, SkipMinigame}
public enum SoundSequenceMinigameActionEnum {SequenceSegmentClick, SkipMinigame}
public enum Sum15MinigameActionEnum {ObjectClick, SkipMinigame}
public enum SumItemsMinigameActionEnum {ObjectClick, SkipMinigame}
public enum SwapSequenceAnimationActionEnum {ObjectClick, SkipMinigame}
/// <summary>
/// The explicit values make Placed, not Collected, the zero default.
/// </summary>
public enum PreHOBObjectStateEnum {Collected = 1, Placed = 0}
public enum TokkensMinigameActionEnum {ObjectClick, SkipMinigame}
[System.Serializable]
public enum TokkensMinigameObjectValueEnum {Empty, Gold, Silver, Bronze}
public enum TripleRingActionEnum {RingAClockWise, RingACounterClockWise, RingBClockWise, RingBCounterClockWise, RingCClockWise, RingCCounterClockWise, SkipGame}
public enum TripleSeparateRingsActionEnum {Ring1Action, Ring2Action, Ring3Action, SkipGame}
public enum SubItemPickMode { Disabled, Random}

public enum PreHOBObjectActionEnum {CollectItem, PlaceItem, TakeItemIntoHand, SilhouetteEnter, SilhouetteExit}

public enum SupportedBlendModes {
    Normal,
    Additive,
    Multiply
}

/// <summary>
/// Each S member is a separate bit, so slots combine with bitwise OR: S0 | S3 gives 1 + 8 = 9, and
/// all eight set gives 255. The four zero aliases all mean no slot.
/// </summary>
[System.Flags]
public enum NodeSlotsFlags {
    
    NONE = 0, None = NONE, NIL = NONE, S0_Nothing = NONE,
    S0 = 1 << 0,
    S1 = 1 << 1,
    S2 = 1 << 2,
    S3 = 1 << 3,
    S4 = 1 << 4,
    S5 = 1 << 5,
    S6 = 1 << 6,
    S7 = 1 << 7,

}

/// <summary>
/// Numbering starts at 1, so Music is 2, Ambient is 3 and 0 is unnamed.
/// </summary>
public enum PlayAudioTypeEnum{
    Sound = 1,
    Music,
    Ambient
}
