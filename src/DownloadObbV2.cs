/*
 * Runs on Android before the game starts. When GooglePlayDownloader reports no main expansion
 * file, it shows a Unity IMGUI screen that offers to fetch it. It then copies each listed video
 * from streaming assets into persistent data storage and loads nextScene. OnGUI, called on every
 * GUI event, starts CheckSetUp itself at most once, guarded by execeutedFlag. If the file is
 * missing, the button instead starts WaitForDataAndLoad, which polls until the path appears and
 * then runs CheckSetUp. ProgressMsg carries status text from the coroutines back to OnGUI.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DownloadObbV2 : MonoBehaviour
{
	/// <summary>
	/// Set on the first OnGUI pass that reaches the expansion-path branch, whether or not the main
	/// file exists. OnGUI therefore never starts CheckSetUp later, and after a download
	/// WaitForDataAndLoad starts it instead.
	/// </summary>
	private bool execeutedFlag = false;
	/// <summary>
	/// Repeated clicks arrive as separate GUI events, so this keeps them from calling FetchOBB
	/// again and starting a second polling coroutine.
	/// </summary>
	private bool downloadStarted = false;
    public GUISkin mySkin;
    public string nextScene = "SplashScreen"; // The scene that will be loaded after download

    /// <summary>
    /// Null while the main expansion file is absent; OnGUI refreshes it on every event and
    /// WaitForDataAndLoad on every poll.
    /// </summary>
    private string mainPath;
    private string expPath;
	
    /// <summary>
    /// Written by the coroutines and drawn by OnGUI in a full-screen label; it stays empty until a
    /// wait or a copy begins.
    /// </summary>
    private string ProgressMsg = String.Empty;
	private bool replacefiles = false;	// Set to true to overwrite the files already on the device

    //List of paths, edit this variable to decide which files to check.
    private String[] paths = new String[]
	{
		//ch1
		"DR/SplashScreen/splash_logo.mp4", 
		"DR/SplashScreen/splash-intro_CE.mp4", 
		"DR/MainMenu/raven-menu.mp4", 
		"DR/Scenes_CH1/Attic/attic_ghost.mp4", 
		"DR/Scenes_CH1/Attic/wardrobe_outside.mp4", 
		"DR/Scenes_CH1/Attic/WardrobeOpenedGlow.mp4", 
		"DR/Scenes_CH1/Entrance/hand-anim.mp4", 
		"DR/Scenes_CH1/Entrance/lodge_door_zi_2s.mp4", 
		"DR/Scenes_CH1/Hallway/hallway_ghost.mp4", 
		"DR/Scenes_CH1/Intro/CH1-Intro.mp4", 
		"DR/Scenes_CH1/Kitchen/kitchen_window_jump.mp4", 
		"DR/Scenes_CH1/Lobby/lobby_sign_final.mp4", 
		"DR/Scenes_CH1/Outro/CH1-outro.mp4", 
		"DR/Scenes_CH1/Reception/guestbook_zi_2s.mp4", 
		"DR/Scenes_CH1/Reception/reception_ghost.mp4", 
		//ch2
		"DR/Scenes_CH2/Clearing/clarkson_light.mp4",
		"DR/Scenes_CH2/Clearing/clarkson_talk.mp4",
		"DR/Scenes_CH2/Forest/bow_fire.mp4",
		"DR/Scenes_CH2/InsideHut/ins_hut_3sek_curtain.mp4",
		"DR/Scenes_CH2/SacrificialPlace/ch2-outro.mp4",
		//ch3
		"DR/Scenes_CH3/Cave/amuletGUi/medallion_addToGui.mp4",
		"DR/Scenes_CH3/Cave/BoyZI/boy_idle_zi.mp4",
		"DR/Scenes_CH3/Cave/BoyZI/boy_medallion_give.mp4",
		"DR/Scenes_CH3/Cave/BoyZI/boy_medallion_idle.mp4",
		"DR/Scenes_CH3/Cave/BoyZI/boy_talk_zi.mp4",
		"DR/Scenes_CH3/Cave/cave_prisoners_stand-idle.mp4",
		"DR/Scenes_CH3/Cave/cave_prisoners_stand-talk.mp4",
		"DR/Scenes_CH3/Cave/cave_prisoners_wakeup.mp4",
		"DR/Scenes_CH3/Hideout/portal_loop_final.mp4",
		"DR/Scenes_CH3/Hideout/portal_off_5s.mp4",
		"DR/Scenes_CH3/InsideTreeHouse/shaman_gun.mp4",
		"DR/Scenes_CH3/InsideTreeHouse/shaman_spell.mp4",
		"DR/Scenes_CH3/InsideTreeHouse/shaman_wakeup.mp4",
		"DR/Scenes_CH3/MountainPeak/marmot-hide.mp4",
		"DR/Scenes_CH3/MountainPeak/marmot-nut.mp4",
		"DR/Scenes_CH3/Nest/speargun_fire.mp4",
		"DR/Scenes_CH3/Nest_RavenZI/raven-glove.mp4",
		"DR/Scenes_CH3/Nest_RavenZI/raven-idle.mp4",
		"DR/Scenes_CH3/Nest_RavenZI/raven-idle_no_pin.mp4",
		"DR/Scenes_CH3/Nest_RavenZI/raven-pin.mp4",
		//ch4
		"DR/Scenes_CH4/BackYard/backyard_wolf_angry.mp4",
		"DR/Scenes_CH4/BackYard/backyard_wolf_escape.mp4",
		"DR/Scenes_CH4/BackYard/backyard_wolf_idle.mp4",
		"DR/Scenes_CH4/GenRoom/curtain_genRoom_15s.mp4",
		"DR/Scenes_CH4/GenRoom/genRoom_littorch5s.mp4",
		"DR/Scenes_CH4/Outro/ch4-Outro.mp4",
		"DR/Scenes_CH4/Room13/brody-eat.mp4",
		"DR/Scenes_CH4/Room13/brody-painkillers.mp4",
		"DR/Scenes_CH4/Room13/brody-sidestep.mp4",
		"DR/Scenes_CH4/Room13/brody-walk.mp4",
		"DR/Scenes_CH4/SecretRoom/secretRoom_Brody-Shovel.mp4",
		"DR/Scenes_CH4/SecretRoom/secretRoom_Brody-Talk.mp4",
		//ch5
		"DR/Scenes_CH5/Daemon/AttackFromLeft.mp4",
		"DR/Scenes_CH5/Daemon/AttackFromRight.mp4",
		"DR/Scenes_CH5/Daemon/DemonIdle.mp4",
		"DR/Scenes_CH5/Daemon/ReverseAttackLeft.mp4",
		"DR/Scenes_CH5/Daemon/ReverseAttackRight.mp4",
		"DR/Scenes_CH5/Outro/ch5-outro-CE.mp4",
		"DR/Scenes_CH5/RC/ch5-intro.mp4",
		"DR/Scenes_CH5/RC_Column/demon_captured.mp4",
		//ch6
		"DR/Scenes_CH6/Corridor/wheel-turning.mp4",
		"DR/Scenes_CH6/Intro/Ch6-Intro.mp4",
		"DR/Scenes_CH6/OutsideHut/outsideHut_bow.mp4",
		"DR/Scenes_CH6/Prison/psg_collapse.mp4",
		//ch7
		"DR/Scenes_CH7/Outro/ch7-outro.mp4"
	};
	
    void OnGUI()
    {
        GUI.skin = mySkin;

        // Outside Android only this notice is drawn and nothing is fetched or copied, so nextScene
        // is never loaded from here.
        if (!GooglePlayDownloader.RunningOnAndroid())
        {
            GUI.Label(new Rect(10, 10, Screen.width - 10, 60), "Use GooglePlayDownloader only on Android device!");
            return;
        }
        //Always check for Obb, Obb and Video are essentials!
        expPath = GooglePlayDownloader.GetExpansionFilePath();
        if (expPath == null)
        {
            GUI.Label(new Rect(10, 10, Screen.width - 10, 60), "External storage is not available!");
            return;
        }
		else
		{
            mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			
			// The flag is set before mainPath is tested, so this block runs once per component
			// even when the file is still missing.
			if(!execeutedFlag)
			{
				execeutedFlag = true;
			
	            if (mainPath != null)
	            {	// Check if obb is already there so that there is no need to re-intialized mainPath and other staff that invoked eariler	
					StartCoroutine(CheckSetUp());
	            }
			}

            GUI.Label(new Rect(10, 10, Screen.width - 10, Screen.height - 10), ProgressMsg);
            if (mainPath == null)
            {
                GUI.Label(new Rect(10, Screen.height / 2 - 100, Screen.width - 10, 60), "The game needs to download 250MB of game content. It's recommended to use WIFI connection.");
				
				// GUI.Button is evaluated first, so the button keeps being drawn after a click;
				// only the flag blocks a second fetch.
				if (GUI.Button(new Rect(10, Screen.height / 4 * 3 - 110, Screen.width - 20, 60), "Start Download") && !downloadStarted)
				{
					downloadStarted = true;
					GooglePlayDownloader.FetchOBB();
					StartCoroutine(WaitForDataAndLoad()); // Start checking again after download
				}
            }
        }
    }

    /// <summary>
    /// Polls every half second with no limit, so if the download never completes the wait message
    /// stays on screen. CheckSetUp starts only once mainPath is non-null.
    /// </summary>
    protected IEnumerator WaitForDataAndLoad()
    {
        do {
            ProgressMsg = "Waiting for download.";
            yield return new WaitForSeconds(0.5f);
            mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
        } while (mainPath == null);
		StartCoroutine(CheckSetUp());
    }

    /// <summary>
    /// nextScene must name a scene included in the build, or the load fails and the app stays on
    /// this screen.
    /// </summary>
    public void StartApp()
    { //Load next scene
		Application.LoadLevel(nextScene);
    }

	/// <summary>
	/// Files are handled strictly one after another because each pull coroutine is yielded. A path
	/// that fails to read is only logged, so the scene still loads after the last path. With every
	/// file already on the device, each pull ends after one frame, so StartApp follows one frame
	/// per path.
	/// </summary>
	public IEnumerator CheckSetUp()
    {
		int files = 0; // Track current file that is checking
		while (files < paths.Length)
		{
				yield return StartCoroutine(PullStreamingAssetFromObb(paths[files]));
			files ++;
		}
        StartApp(); // All files are checked and up
    }

    /// <summary>
    /// The same relative path is used on both sides: it is read from streamingAssetsPath through
    /// WWW and written under persistentDataPath. A copy already present is kept unless replacefiles
    /// is true.
    /// </summary>
    public IEnumerator PullStreamingAssetFromObb(string sapath)
    {
        if (!File.Exists(Application.persistentDataPath + "/"  + sapath)||(replacefiles))
        {
            WWW unpackerWWW = new WWW(Application.streamingAssetsPath + "/" + sapath);
            while (!unpackerWWW.isDone)
            {
                yield return null;
            }
            // On a read error nothing is written and the coroutine ends, so a later run tries this
            // path again because the file still does not exist.
            if (!String.IsNullOrEmpty(unpackerWWW.error))
            {
                Debug.LogError("Failed to read " + sapath + ": " + unpackerWWW.error);
                unpackerWWW.Dispose();
                yield break;
            }
            ProgressMsg = "First time preparation...";
            // Creates nested folders such as DR/Scenes_CH1/Attic first, since WriteAllBytes does
            // not create missing directories.
            if (!Directory.Exists(Path.GetDirectoryName(Application.persistentDataPath + "/" + sapath)))
                Directory.CreateDirectory(Path.GetDirectoryName(Application.persistentDataPath + "/" + sapath));
            File.WriteAllBytes(Application.persistentDataPath + "/" + sapath, unpackerWWW.bytes); //Copy assets into persistentDataPath
            unpackerWWW.Dispose();
        }
        // Waits one more frame, even when the file was skipped.
        yield return 0;
    }
}
