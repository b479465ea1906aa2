/*
 * Holds fixed colors, one for each logic order or event verifier node type, grouped in regions by
 * kind of order. Each is a static readonly Color built by ColorUtil.FromRGBText from RGB text when
 * the class is first used, so the values cannot be reassigned but are not compile-time constants.
 * Every region except flow control follows one pattern. A full-strength triple keeps its strongest
 * channel at 255 while the weakest goes 166, 102, 51. A dimmer triple then caps the strongest at
 * 217 with the weakest at 141, 87, 43. Longer regions repeat this pattern with a shifted hue.
 */
using UnityEngine;

/// <summary>
/// LogicGraphColorConstants class that contains colors for the logic order and event verifier nodes in LogicGraph.
/// Related orders share a hue.
/// </summary>
public static class LogicGraphColorConstants
{
    #region Event verifiers
    /// <summary>
    /// Warm orange: red stays at 255 for the first three verifiers, blue steps 166, 102, 51 and
    /// green sits between them, falling from 201 to 160.
    /// </summary>
    public static readonly Color MouseClickVerifierColor                           = ColorUtil.FromRGBText("RGB(255,201,166)");
    public static readonly Color SignalVerifierColor                               = ColorUtil.FromRGBText("RGB(255,173,102)");
    public static readonly Color DisplayTextVerifierColor                          = ColorUtil.FromRGBText("RGB(255,160,51)");
    /// <summary>
    /// The dim half begins here, with red capped at 217 and blue at 141 and then 87; the region
    /// ends before the 43 step.
    /// </summary>
    public static readonly Color ObjectLoadedVerifierColor                         = ColorUtil.FromRGBText("RGB(217,186,141)");
    public static readonly Color StartInitVerifierColor                            = ColorUtil.FromRGBText("RGB(217,173,87)");
    #endregion

    #region Event creators
    /// <summary>
    /// The same steps on a green base: green is held at 255, blue steps 166, 102, 51, and red falls
    /// 207, 163, 119.
    /// </summary>
    public static readonly Color CreateEventMouseClickOrderColor                   = ColorUtil.FromRGBText("RGB(207,255,166)");
    public static readonly Color CreateEventSignalOrderColor                       = ColorUtil.FromRGBText("RGB(163,255,102)");
    public static readonly Color CreateEventDisplayTextOrderColor                  = ColorUtil.FromRGBText("RGB(119,255,51)");
    /// <summary>
    /// Dim green pair with green capped at 217, matching the two dim positions used in the verifier
    /// region.
    /// </summary>
    public static readonly Color CreateEventDisplayRNDTextOrderColor               = ColorUtil.FromRGBText("RGB(161,217,141)");
    public static readonly Color InvItemReactionDisplayTextOrderColor              = ColorUtil.FromRGBText("RGB(113,217,87)");
    #endregion

    #region Flow control and debugging
    /// <summary>
    /// Neutral grays, the only region without a hue: all three channels are equal, falling from 217
    /// by about 19 per line.
    /// </summary>
    public static readonly Color DelayLogicOrderColor                              = ColorUtil.FromRGBText("RGB(217,217,217)");
    public static readonly Color MovieTextureDelayLogicOrderColor                  = ColorUtil.FromRGBText("RGB(198,198,198)");
    public static readonly Color LogicManipulationLogicOrderColor                  = ColorUtil.FromRGBText("RGB(178,178,178)");
    /// <summary>
    /// Middle of the gray ramp at 159; entries are listed so that lightness decreases line by line
    /// down to 102.
    /// </summary>
    public static readonly Color MouseInputSetLogicOrderColor                      = ColorUtil.FromRGBText("RGB(159,159,159)");
    public static readonly Color DebugLogicOrderColor                              = ColorUtil.FromRGBText("RGB(140,140,140)");
    public static readonly Color ApplicationExitLogicOrderColor                    = ColorUtil.FromRGBText("RGB(121,121,121)");
    public static readonly Color ShowSurveyURLLogicOrderColor                      = ColorUtil.FromRGBText("RGB(102,102,102)");
    #endregion

    #region Condition graph orders
    /// <summary>
    /// Yellow-green: green is held at 255, blue steps 166, 102, 51, and red drops 242, 221, 192.
    /// </summary>
    public static readonly Color ConditionGraphQueryLogicOrdersColor               = ColorUtil.FromRGBText("RGB(242,255,166)");
    public static readonly Color ConditionGraphSetLogicOrdersColor                 = ColorUtil.FromRGBText("RGB(221,255,102)");
    public static readonly Color InitConditionGraphLogicOrdersColor                = ColorUtil.FromRGBText("RGB(192,255,51)");
    /// <summary>
    /// Only one dim step follows in this region, with green capped at 217.
    /// </summary>
    public static readonly Color MultipleConditionsFulfilledCheckLogicOrdersColor  = ColorUtil.FromRGBText("RGB(187,217,141)");
    #endregion

    #region State graph orders
    /// <summary>
    /// Green leaning slightly blue: blue sits just above red in each entry (169 over 166, 121 over
    /// 102, 94 over 51), which keeps it apart from the yellow-green condition region.
    /// </summary>
    public static readonly Color StateGraphCheckStateLogicOrdersColor              = ColorUtil.FromRGBText("RGB(166,255,169)");
    public static readonly Color StateGraphMoveStateLogicOrdersColor               = ColorUtil.FromRGBText("RGB(102,255,121)");
    public static readonly Color InitStateGraphLogicOrdersColor                    = ColorUtil.FromRGBText("RGB(51,255,94)");
    /// <summary>
    /// Single dim step, green capped at 217 with red at 141.
    /// </summary>
    public static readonly Color MultipleStateCheckLogicOrdersColor                = ColorUtil.FromRGBText("RGB(141,217,163)");
    #endregion

    #region Scene definition graph and hint orders
    /// <summary>
    /// Violet: blue is held at 255, green steps 166, 102, 51, and red sits a little above green;
    /// only the full-strength triple is used.
    /// </summary>
    public static readonly Color MoveSceneLogicOrderColor                          = ColorUtil.FromRGBText("RGB(188,166,255)");
    public static readonly Color ApplySceneLogicOrderColor                         = ColorUtil.FromRGBText("RGB(153,102,255)");
    public static readonly Color InvokeHintLogicOrderColor                         = ColorUtil.FromRGBText("RGB(136,51,255)");
    #endregion

    #region Object, camera and text orders
    /// <summary>
    /// Sky blue, the first of three cycles in this region; green lies between red and blue, here
    /// 224, then 200, then 177.
    /// </summary>
    public static readonly Color ComponentsOrdersColor                             = ColorUtil.FromRGBText("RGB(166,224,255)");
    public static readonly Color LayerObjectInteractionLogicOrderColor             = ColorUtil.FromRGBText("RGB(102,200,255)");
    public static readonly Color PlaneObjectInteractionLogicOrderColor             = ColorUtil.FromRGBText("RGB(51,177,255)");
    /// <summary>
    /// Dim half of the first cycle: blue is capped at 217 and red steps 141, 87, 43.
    /// </summary>
    public static readonly Color ChangeAlphaOrderColor                             = ColorUtil.FromRGBText("RGB(141,186,217)");
    public static readonly Color ChangeAngleOverTimeOrderColor                     = ColorUtil.FromRGBText("RGB(87,162,217)");
    public static readonly Color ChangeCoordsOverTimeOrderColor                    = ColorUtil.FromRGBText("RGB(43,140,217)");
    /// <summary>
    /// The second cycle restarts at red 166 with green lowered to 214, shifting the hue toward a
    /// deeper blue.
    /// </summary>
    public static readonly Color ChangePositionOrderColor                          = ColorUtil.FromRGBText("RGB(166,214,255)");
    public static readonly Color ChangeShaderFloatOrderColor                       = ColorUtil.FromRGBText("RGB(102,182,255)");
    public static readonly Color ChangeTintColorOverTimeOrderColor                 = ColorUtil.FromRGBText("RGB(51,153,255)");
    public static readonly Color ChangeGUIColorOverTimeOrderColor                  = ColorUtil.FromRGBText("RGB(141,177,217)");
    public static readonly Color ChangeCameraPosOverTimeOrderColor                 = ColorUtil.FromRGBText("RGB(87,147,217)");
    public static readonly Color ChangeCameraSizeOverTimeOrderColor                = ColorUtil.FromRGBText("RGB(43,120,217)");
    /// <summary>
    /// Third cycle, with green lower again at 203; it stops after five entries.
    /// </summary>
    public static readonly Color CameraFadeLogicOrderColor                         = ColorUtil.FromRGBText("RGB(166,203,255)");
    public static readonly Color SetTextOrderColor                                 = ColorUtil.FromRGBText("RGB(102,164,255)");
    public static readonly Color SetTextByProfileOrderColor                        = ColorUtil.FromRGBText("RGB(51,129,255)");
    /// <summary>
    /// Dim steps of the third cycle, red at 141 and then 87 under blue 217.
    /// </summary>
    public static readonly Color MovieTextureControlOrderColor                     = ColorUtil.FromRGBText("RGB(141,168,217)");
    public static readonly Color GlobalParticleInstantiateLogicOrderColor          = ColorUtil.FromRGBText("RGB(87,131,217)");
    #endregion

    #region Audio orders
    /// <summary>
    /// Aqua-green: green is at 255, red steps 166, 102, 51, and blue lies between them, completing
    /// one full six-entry cycle.
    /// </summary>
    public static readonly Color PlayAudioLogicOrderColor                          = ColorUtil.FromRGBText("RGB(166,255,213)");
    public static readonly Color StopAudioLogicOrderColor                          = ColorUtil.FromRGBText("RGB(102,255,191)");
    public static readonly Color IsSoundPlayingLogicOrderColor                     = ColorUtil.FromRGBText("RGB(51,255,181)");
    /// <summary>
    /// Dim half of the audio cycle, green capped at 217.
    /// </summary>
    public static readonly Color SetMusicCyclingLogicOrderColor                    = ColorUtil.FromRGBText("RGB(141,217,194)");
    public static readonly Color AudioCategoryVolumeLogicOrderColor                = ColorUtil.FromRGBText("RGB(87,217,184)");
    public static readonly Color GetAudioCategoryVolumeLogicOrderColor             = ColorUtil.FromRGBText("RGB(43,217,183)");
    #endregion

    #region Profile, settings and Unity scene orders
    /// <summary>
    /// Cyan spread over four cycles in which blue climbs and green falls, moving the hue from
    /// green-cyan toward blue-cyan.
    /// </summary>
    public static readonly Color AddNewProfileOrderColor                           = ColorUtil.FromRGBText("RGB(166,255,248)");
    public static readonly Color DeleteProfileOrderColor                           = ColorUtil.FromRGBText("RGB(102,255,246)");
    public static readonly Color SelectProfileOrderColor                           = ColorUtil.FromRGBText("RGB(51,255,245)");
    public static readonly Color IsProfileNameEmptyOrderColor                      = ColorUtil.FromRGBText("RGB(141,217,214)");
    public static readonly Color SetTextToProfilesMenuCompOrderColor               = ColorUtil.FromRGBText("RGB(87,217,214)");
    public static readonly Color ProfileDifficultyQueryLogicOrderColor             = ColorUtil.FromRGBText("RGB(43,217,216)");
    /// <summary>
    /// The second cycle moves the strongest channel from green to blue: green 254 under blue 255.
    /// </summary>
    public static readonly Color ProfileDifficultySetLogicOrderColor               = ColorUtil.FromRGBText("RGB(166,254,255)");
    public static readonly Color ProfileDifficultySetFlagQueryLogicOrderColor      = ColorUtil.FromRGBText("RGB(102,251,255)");
    public static readonly Color ProfileDifficultySetFlagSetLogicOrderColor        = ColorUtil.FromRGBText("RGB(51,247,255)");
    public static readonly Color SetActiveProfileUnitySceneLogicOrderColor         = ColorUtil.FromRGBText("RGB(141,213,217)");
    public static readonly Color UnitySceneLoadLogicOrderColor                     = ColorUtil.FromRGBText("RGB(87,208,217)");
    public static readonly Color UnitySceneLoadByActiveProfileLogicOrderColor      = ColorUtil.FromRGBText("RGB(43,202,217)");
    /// <summary>
    /// Third cycle, with green now 246 under blue 255.
    /// </summary>
    public static readonly Color IsUnitySceneLogicOrderColor                       = ColorUtil.FromRGBText("RGB(166,246,255)");
    public static readonly Color SaveToFileAllvisibleLogicOrderColor               = ColorUtil.FromRGBText("RGB(102,238,255)");
    public static readonly Color LoadFromFileAllvisibleLogicOrderColor             = ColorUtil.FromRGBText("RGB(51,229,255)");
    public static readonly Color FullscreenLogicOrderColor                         = ColorUtil.FromRGBText("RGB(141,206,217)");
    public static readonly Color GetFullscreenLogicOrderColor                      = ColorUtil.FromRGBText("RGB(87,196,217)");
    public static readonly Color CustomCursorsLogicOrderColor                      = ColorUtil.FromRGBText("RGB(43,187,217)");
    /// <summary>
    /// Fourth cycle, green 239; it ends after the dim 87 step.
    /// </summary>
    public static readonly Color GetCustomCursorsLogicOrderColor                   = ColorUtil.FromRGBText("RGB(166,239,255)");
    public static readonly Color SetCursorLogicOrderColor                          = ColorUtil.FromRGBText("RGB(102,225,255)");
    public static readonly Color SetCustomCursorLogicOrderColor                    = ColorUtil.FromRGBText("RGB(51,211,255)");
    /// <summary>
    /// Last two dim steps of the cyan run, blue capped at 217.
    /// </summary>
    public static readonly Color AchievementCompleteLogicOrderColor                = ColorUtil.FromRGBText("RGB(141,199,217)");
    public static readonly Color AchievementEventLogicOrderColor                   = ColorUtil.FromRGBText("RGB(87,185,217)");
    #endregion

    #region Inventory orders
    /// <summary>
    /// Red: red is at 255, blue steps 166, 102, 51, and green stays just above blue.
    /// </summary>
    public static readonly Color AddItemToInventoryOrderColor                      = ColorUtil.FromRGBText("RGB(255,168,166)");
    public static readonly Color RemoveItemToInventoryOrderColor                   = ColorUtil.FromRGBText("RGB(255,115,102)");
    public static readonly Color ClearFlagInventoryOrderColor                      = ColorUtil.FromRGBText("RGB(255,79,51)");
    /// <summary>
    /// Dim red steps capped at 217, closing a full six-entry cycle.
    /// </summary>
    public static readonly Color InventoryQueryOrderColor                          = ColorUtil.FromRGBText("RGB(217,156,141)");
    public static readonly Color InventoryQueryAdvancedOrderColor                  = ColorUtil.FromRGBText("RGB(217,119,87)");
    public static readonly Color SendEventToInventoryOrderColor                    = ColorUtil.FromRGBText("RGB(217,96,43)");
    #endregion

    #region Hidden object orders (HOB, PreHOB, FAP)
    /// <summary>
    /// Amber-yellow: red is at 255, blue steps 166, 102, 51, and green lies between 233 and 216.
    /// </summary>
    public static readonly Color HOBObjectOrderColor                               = ColorUtil.FromRGBText("RGB(255,233,166)");
    public static readonly Color HOBObjectCollectedOrderColor                      = ColorUtil.FromRGBText("RGB(255,221,102)");
    public static readonly Color HOB0HintClickOrderColor                           = ColorUtil.FromRGBText("RGB(255,216,51)");
    /// <summary>
    /// Dim amber steps with red capped at 217.
    /// </summary>
    public static readonly Color HOBPairsControlOrderColor                         = ColorUtil.FromRGBText("RGB(217,205,141)");
    public static readonly Color HOBAnd4ItemsPairsControlOrderColor                = ColorUtil.FromRGBText("RGB(217,200,87)");
    public static readonly Color PreHOBObjectOrderColor                            = ColorUtil.FromRGBText("RGB(217,199,43)");
    /// <summary>
    /// The second cycle shifts to pure yellow: red and green are both near 255 while blue steps
    /// down again.
    /// </summary>
    public static readonly Color PreHOBObjectCollectedOrderColor                   = ColorUtil.FromRGBText("RGB(255,249,166)");
    public static readonly Color PreHOBHintClickOrderColor                         = ColorUtil.FromRGBText("RGB(255,249,102)");
    public static readonly Color FapObjectOrderColor                               = ColorUtil.FromRGBText("RGB(255,253,51)");
    /// <summary>
    /// These dim steps cap green rather than red at 217, so green becomes the strongest channel.
    /// </summary>
    public static readonly Color FapObjectCollectedOrderColor                      = ColorUtil.FromRGBText("RGB(215,217,141)");
    public static readonly Color FapHintClickOrderColor                            = ColorUtil.FromRGBText("RGB(210,217,87)");
    #endregion

    #region Diary and dialog orders
    /// <summary>
    /// Pink-red: red is at 255, green steps 166, 102, 51, and blue stays above green.
    /// </summary>
    public static readonly Color DiaryMapActionOrderColor                          = ColorUtil.FromRGBText("RGB(255,166,200)");
    public static readonly Color DiaryNotesActionOrderColor                        = ColorUtil.FromRGBText("RGB(255,102,150)");
    public static readonly Color DiaryObjectivesActionOrderColor                   = ColorUtil.FromRGBText("RGB(255,51,102)");
    /// <summary>
    /// Dim pink pair with red capped at 217.
    /// </summary>
    public static readonly Color DiaryPanelActionOrderColor                        = ColorUtil.FromRGBText("RGB(217,141,155)");
    public static readonly Color DialogSystemActionOrderColor                      = ColorUtil.FromRGBText("RGB(217,87,102)");
    #endregion

    #region Minigame orders
    /// <summary>
    /// Purple over five cycles, in which red rises from 226 toward 255 and blue later falls, moving
    /// from violet toward pink.
    /// </summary>
    public static readonly Color AlignSymbolsOnRingsControlOrderColor              = ColorUtil.FromRGBText("RGB(226,166,255)");
    public static readonly Color ButtonPadlockMinigameActionOrderColor             = ColorUtil.FromRGBText("RGB(209,102,255)");
    public static readonly Color CenteredRingsActionOrderColor                     = ColorUtil.FromRGBText("RGB(199,51,255)");
    /// <summary>
    /// Dim half of the first purple cycle, blue capped at 217.
    /// </summary>
    public static readonly Color ColumnControlOrderColor                           = ColorUtil.FromRGBText("RGB(198,141,217)");
    public static readonly Color DollMinigameActionOrderColor                      = ColorUtil.FromRGBText("RGB(187,87,217)");
    public static readonly Color DragBallControlOrderColor                         = ColorUtil.FromRGBText("RGB(181,43,217)");
    /// <summary>
    /// Second cycle, red 239 under blue 255.
    /// </summary>
    public static readonly Color FilesMinigameActionOrderColor                     = ColorUtil.FromRGBText("RGB(239,166,255)");
    public static readonly Color FinalFightMinigameActionOrderColor                = ColorUtil.FromRGBText("RGB(230,102,255)");
    public static readonly Color GearsMinigameActionOrderColor                     = ColorUtil.FromRGBText("RGB(227,51,255)");
    public static readonly Color HutShelfMinigameActionOrderColor                  = ColorUtil.FromRGBText("RGB(208,141,217)");
    public static readonly Color LockReleaseOnSumControlOrderColor                 = ColorUtil.FromRGBText("RGB(205,87,217)");
    public static readonly Color MagicTreeControlOrderColor                        = ColorUtil.FromRGBText("RGB(205,43,217)");
    /// <summary>
    /// Third cycle, in which red and blue meet at 255, giving magenta.
    /// </summary>
    public static readonly Color MatchMinigameActionOrderColor                     = ColorUtil.FromRGBText("RGB(251,166,255)");
    public static readonly Color PadlockActionOrderColor                           = ColorUtil.FromRGBText("RGB(251,102,255)");
    public static readonly Color PickLockMinigameActionOrderColor                  = ColorUtil.FromRGBText("RGB(255,51,255)");
    public static readonly Color PipesMinigameActionOrderColor                     = ColorUtil.FromRGBText("RGB(217,141,215)");
    public static readonly Color ReconstructionActionOrderColor                    = ColorUtil.FromRGBText("RGB(217,87,211)");
    public static readonly Color ReconstructionRotatedActionOrderColor             = ColorUtil.FromRGBText("RGB(217,43,205)");
    /// <summary>
    /// Fourth cycle: red is now held at 255 and blue becomes the falling second channel, 247, 237,
    /// 227.
    /// </summary>
    public static readonly Color RepeatingSequencesMinigameActionOrderColor        = ColorUtil.FromRGBText("RGB(255,166,247)");
    public static readonly Color RosetteMinigameActionOrderColor                   = ColorUtil.FromRGBText("RGB(255,102,237)");
    public static readonly Color SafeControlOrderColor                             = ColorUtil.FromRGBText("RGB(255,51,227)");
    public static readonly Color SimpleSequenceMinigameActionOrderColor            = ColorUtil.FromRGBText("RGB(217,141,205)");
    public static readonly Color SoundSequenceMinigameActionOrderColor             = ColorUtil.FromRGBText("RGB(217,87,193)");
    public static readonly Color Sum15MinigameActionOrderColor                     = ColorUtil.FromRGBText("RGB(217,43,181)");
    /// <summary>
    /// Fifth cycle, with blue down to 234; it ends after the dim 87 step.
    /// </summary>
    public static readonly Color SumItemsMinigameActionOrderColor                  = ColorUtil.FromRGBText("RGB(255,166,234)");
    public static readonly Color SwapSequenceControlOrderColor                     = ColorUtil.FromRGBText("RGB(255,102,216)");
    public static readonly Color SwapStonesControlOrderColor                       = ColorUtil.FromRGBText("RGB(255,51,199)");
    public static readonly Color SwapStonesSkipOrderColor                          = ColorUtil.FromRGBText("RGB(217,141,194)");
    public static readonly Color TokkensMinigameActionOrderColor                   = ColorUtil.FromRGBText("RGB(217,87,175)");
    #endregion
}
