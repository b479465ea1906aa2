/*
 * Loads language packs from Resources and serves localized strings from the current one. The
 * static helpers forward to the singleton instance and return an empty string or false when there
 * is none. The instance methods return a warning text while no pack is loaded. Init tries
 * InitLocalisationPackName and falls back to DefaultLanguagePack, and LanguagePackLoad can be
 * called later to switch packs.
 */
using UnityEngine;
using System.Xml;
using System;

public class LocalisationManager : MonoSingleton<LocalisationManager>
{
    private bool _languagePackLoaded = false;

    private LanguagePack _currentLanguagePack;

    /// <summary>
    /// Prefix for the Resources path: loading "EN" reads the TextAsset at Languages/EN.
    /// </summary>
    public static readonly string LanguagePackDirectory = "Languages/";
    
    /// <summary>
    /// Marker in pack texts that Item turns into Environment.NewLine.
    /// </summary>
    public static readonly string NewLineString = "#n";

    public const string DefaultLanguagePack = "EN";

    /// <summary>
    /// Read by Init, so it only affects the startup load if it is set before Init runs.
    /// </summary>
    public string InitLocalisationPackName
    {
        get { return _initLocalisationPackName; }
        set { _initLocalisationPackName = value; }
    }

    /// <summary>
    /// False both when no instance exists and when the instance has no pack loaded.
    /// </summary>
    public static bool LanguagePackLoaded
    {
        get
        {
            LocalisationManager locMgr = LocalisationManager.Instance;

            if (locMgr == null)
                return false;

            return locMgr._LanguagePackLoaded;
        }
    }

    public bool _LanguagePackLoaded
    {
        get { return _languagePackLoaded; }
        private set { _languagePackLoaded = value; }
    }
    
    private LanguagePack CurrentLanguagePack
    {
        get { return _currentLanguagePack; }
        set { _currentLanguagePack = value; }
    }


    private string _initLocalisationPackName = "EN";

    public static string GetItem(string itemName)
    {
        LocalisationManager locMgr = LocalisationManager.Instance;

        if (locMgr == null)
            return string.Empty;

        return locMgr.Item(itemName);
    }

    public static string GetLanguageName()
    {
        LocalisationManager locMgr = LocalisationManager.Instance;

        if (locMgr == null)
            return string.Empty;

        return locMgr.LanguageName();
    }

    public static string GetLanguageTitle()
    {
        LocalisationManager locMgr = LocalisationManager.Instance;

        if (locMgr == null)
            return string.Empty;

        return locMgr.LanguageTitle();
    }

    public static bool LoadLanguagePack(string languageName)
    {
        LocalisationManager locMgr = LocalisationManager.Instance;

        if (locMgr == null)
            return false;

        return locMgr.LanguagePackLoad(languageName);
    }


    /// <summary>
    /// Holds the last result of Item and is overwritten on every call.
    /// </summary>
    private string buffer = string.Empty;

    public string Item(string key)
    {
        if (_LanguagePackLoaded)
        {
            buffer = CurrentLanguagePack.GetItem(key);

            // "Line one#nLine two" comes back as two lines. The replacement is also applied to
            // LanguagePack's missing-key messages.
            buffer = buffer.Replace(NewLineString, System.Environment.NewLine);

            return buffer;
        }
        else
        {
            Debug.LogWarning("Cannot get language item: No language pack loaded.");
            return "Cannot get language item: No language pack loaded.";
        }
    }

    public string LanguageName()
    {
        if (_LanguagePackLoaded)
        {
            return CurrentLanguagePack.LanguageName;
        }
        else
        {
            Debug.LogWarning("Cannot get language name: No language pack loaded.");
            return "Cannot get language name: No language pack loaded.";
        }
    }

    public string LanguageTitle()
    {
        if (_LanguagePackLoaded)
        {
            return CurrentLanguagePack.LanguageTitle;
        }
        else
        {
            Debug.LogWarning("Cannot get language title: No language pack loaded.");
            return "Cannot get language title: No language pack loaded.";
        }
    }

    /// <summary>
    /// Each failure path logs, clears the loaded flag and returns false. The previous pack object
    /// stays in CurrentLanguagePack but is no longer served, so a failed switch leaves no language
    /// available until a later load succeeds.
    /// </summary>
    public bool LanguagePackLoad(string languageName)
    {
        string languageResource = LanguagePackDirectory + languageName;

        TextAsset xmlLanguageFile;

        try
        {
            xmlLanguageFile = Resources.Load(languageResource, typeof(TextAsset)) as TextAsset;
            
            if (xmlLanguageFile == null)
                throw new Exception("xmlLanguageFile is null!");
        }
        catch
        {
            Debug.Log("No File Was Found! Make sure the language file you are trying to load exists!");
            _LanguagePackLoaded = false;

            return false;
        }

        XmlDocument loadedFile = new XmlDocument();
        // A null resolver stops XmlDocument from fetching external resources, such as DTDs the
        // file refers to.
        loadedFile.XmlResolver = null;

        try
        {
            loadedFile.LoadXml(xmlLanguageFile.text);

            LanguagePack bufferLanguagePack = new LanguagePack(loadedFile);

            // Assigned only after the document parses and the pack builds, so a bad file never
            // replaces the current pack object.
            CurrentLanguagePack = bufferLanguagePack; 
        }
        catch
        {
            Debug.Log("Language pack could not be opened. Check for errors in XML file!");
            _LanguagePackLoaded = false;

            return false;
        }

        
        _LanguagePackLoaded = true;

        return true;
    }


    public override void Init()
    {
        base.Init();

        // Falls back on failure: a missing "DE" pack, for example, logs a warning and loads "EN".
        // If "EN" also fails, only a warning remains and lookups return the no-pack message.
        if (!LoadLanguagePack(InitLocalisationPackName))
        {
            Debug.LogWarning("Selected localisation pack :" + InitLocalisationPackName + " could't be loaded. Loading default language pack : " + DefaultLanguagePack);

            if (!LoadLanguagePack(DefaultLanguagePack))
                Debug.LogWarning("Default language pack : " + DefaultLanguagePack + " couldn't be loaded.");
        }
    }

}
