/*
 * Serializable per-player profile holding name, save folder, scene to resume, audio volumes,
 * difficulty, and story and interface flags. Setters guard their values: null or empty strings are
 * ignored so defaults survive, and volumes are clamped to 0..1. Difficulty also sets the minigame
 * hint recharge value.
 */
using System;
using UnityEngine;

[Serializable]
public class ProfileData
{
    public ProfileData()
    {
    }

    /// <summary>
    /// Null or empty arguments keep the defaults because the setters ignore them. For example, ("",
    /// "3", null) gives player "detective", folder "3" and scene "GameChapter1".
    /// </summary>
    public ProfileData(string playerName, string folderName, string unityScene)
    {
        PlayerName = playerName;
        FolderName = folderName;
        UnityScene = unityScene;
    }

    public static readonly string MusicCategoryName = "Music";
    public static readonly string SoundCategoryName = "Sounds";

    public static readonly string DefaultUnityScene = "GameChapter1";
    public static readonly string DefaultPlayerName = "detective";

    /// <summary>
    /// Minigame hint recharge values returned for Casual and Normal profiles.
    /// </summary>
    public static readonly float HintRechargeInMinigameCasual = 4f;
    public static readonly float HintRechargeInMinigameNormal = 8f;

    /// <summary>
    /// Defaults for a new profile: folder "0", music at 0.5, sound at 0.7, Normal difficulty,
    /// inventory locked, soft cursor on and no story progress.
    /// </summary>
    private string _playerName = DefaultPlayerName;
    private string _folderName = "0";
    private float _musicVolume = 0.5f;
    private float _soundVolume = 0.7f;
    private string _unityScene = "GameChapter1";
    private ProfileDifficultyEnum _playerDiffictuly = ProfileDifficultyEnum.Normal;
    private bool _difficultySelected = false;
    private bool _softCursorActivated = true;
    private bool _mainStoryCompleted = false;
    private bool _bonusStoryCompleted = false;

    private bool _bonusStoryStarted = false;

    private bool _inventoryLocked = true;

    public bool InventoryLocked
    {
        get { return _inventoryLocked; }
        set { _inventoryLocked = value; }
    }

    public bool SoftCursorActvated
    {
        get { return _softCursorActivated; }
        set { _softCursorActivated = value; }
    }

    public string PlayerName
    {
        get { return _playerName; }
        set
        {
            if (string.IsNullOrEmpty(value))
                return;

            _playerName = value;
        }
    }

    public string FolderName
    {
        get { return _folderName; }
        set
        {
            if (string.IsNullOrEmpty(value))
                return;

            _folderName = value;
        }
    }

    public float MusicVolume
    {
        get { return _musicVolume; }
        // Out-of-range values are clamped: 1.4 stores 1 and -0.2 stores 0.
        set { _musicVolume = Mathf.Clamp01(value); }
    }

    public float SoundVolume
    {
        get { return _soundVolume; }
        set { _soundVolume = Mathf.Clamp01(value); }
    }

    public string UnityScene
    {
        get { return _unityScene; }
        set
        {
            if (string.IsNullOrEmpty(value))
                return;

            _unityScene = value;
        }
    }

    public ProfileDifficultyEnum PlayerDifficulty
    {
        get { return _playerDiffictuly; }
        set { _playerDiffictuly = value; }
    }

    /// <summary>
    /// Backed by _difficultySelected and kept apart from PlayerDifficulty, which always holds a
    /// value, so this flag records whether a choice was made.
    /// </summary>
    public bool DifficultySetFlag
    {
        get { return _difficultySelected; }
        set { _difficultySelected = value; }
    }

    public bool BonusStoryCompleted
    {
        get { return _bonusStoryCompleted; }
        set { _bonusStoryCompleted = value; }
    }

    public bool MainStoryCompleted
    {
        get { return _mainStoryCompleted; }
        set { _mainStoryCompleted = value; }
    }


    public bool BonusStoryStarted
    {
        get {
            return _bonusStoryStarted;
        }
        set {
            _bonusStoryStarted = value;
        }
    }
    
    /// <summary>
    /// Casual returns 4, Normal returns 8, and any other difficulty, such as Expert, returns 0.
    /// </summary>
    public float QueryHintRechargeTimeInMinigameFromThisProfile()
    {
        if (PlayerDifficulty == ProfileDifficultyEnum.Casual)
            return HintRechargeInMinigameCasual;

        if (PlayerDifficulty == ProfileDifficultyEnum.Normal)
            return HintRechargeInMinigameNormal;

        return 0;
    }
    
    /// <summary>
    /// Public general-purpose values that this class gives no meaning to; the strings start empty
    /// rather than null.
    /// </summary>
    public bool _ADD_BOOL1;
    public bool _ADD_BOOL2;
    public bool _ADD_BOOL3;
    public int  _ADD_INT1;
    public int  _ADD_INT2;
    public int  _ADD_INT3;
    public float  _ADD_FLOAT1;
    public float  _ADD_FLOAT2;
    public float  _ADD_FLOAT3;
    public string _ADD_STR1 = string.Empty;
    public string _ADD_STR2 = string.Empty;
    public string _ADD_STR3 = string.Empty;
}
