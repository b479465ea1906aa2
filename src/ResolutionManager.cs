/*
 * Records the screen size seen at the first Init in static fields shared by all instances. It
 * exposes fullscreen queries and toggles over Unity's Screen API and clears all PlayerPrefs when
 * the application quits. CalculateNewWidth and CalculateNewHeight scale one side of the screen to
 * match a given aspect ratio.
 */
using UnityEngine;

public class ResolutionManager : MonoSingleton<ResolutionManager> {
	public static readonly int gameAspectWidth = 1024;
	public static readonly int gameAspectHeight = 768;

	public static readonly float WindowPercent = 0.8f; //mostly not used.

	//private variables
	private static int StartWidth = 1024;
	private static int StartHeight = 768;
	/// <summary>
	/// Static, so the size captured by the first Init is kept even if the singleton object is
	/// created again.
	/// </summary>
	private static bool StartResolutionSet = false;

	private int _lastScreenWidthState = 0;
	private int _lastScreenHeightState = 0;
	private bool _lastFullscreenState = true;
	
	///<summary>
	///Gets or sets a value indicating whether this <see cref="ResolutionManager"/> last fullscreen state.
	///</summary>
	///<value>
	///<c>true</c> if last fullscreen state; otherwise, <c>false</c>.
	///</value>
	private bool LastFullscreenState {
		get { return _lastFullscreenState; }
		set { _lastFullscreenState = value; }
	}
	
	///<summary>
	///Gets or sets the last height of the screen state.
	///</summary>
	///<value>
	///The last height of the screen state.
	///</value>
	public int LastScreenHeightState {
		get { return _lastScreenHeightState; }
		set { _lastScreenHeightState = value; }
	}
	
	///<summary>
	///Gets or sets the last width of the screen state.
	///</summary>
	///<value>
	///The last width of the screen state.
	///</value>
	private int LastScreenWidthState {
		get { return _lastScreenWidthState; }
		set { _lastScreenWidthState = value; }
	}

	/// <summary>
	/// Public functions are called from outside
	/// </summary>

	public override void OnApplicationQuit() {
		base.OnApplicationQuit();
		// Every PlayerPrefs key is deleted on quit, so nothing stored there survives to the next
		// run.
		PlayerPrefs.DeleteAll();
	}
	
	public override void Init() {
		base.Init();
		if(!StartResolutionSet) {
			StartWidth = Screen.width;
			StartHeight = Screen.height;
			StartResolutionSet = true;
		}
	}

	public void LateUpdate() {
	}
	
	///<param name='aspectWidth'>
	///Aspect width.
	///</param>
	///<param name='aspectHeight'>
	///Aspect height.
	///</param>
	///<param name='fromHeight'>
	///From height.
	///</param>
	private int CalculateNewWidth(int aspectWidth, int aspectHeight, int fromHeight) {
		// Integer arithmetic: a 600-pixel height at 1024 by 768 gives 1024 * 600 / 768 = 800.
		return Mathf.RoundToInt(aspectWidth * fromHeight / aspectHeight);
	}

	///<param name='aspectWidth'>
	///Aspect width.
	///</param>
	///<param name='aspectHeight'>
	///Aspect height.
	///</param>
	///<param name='fromWidth'>
	///From width.
	///</param>
	private int CalculateNewHeight(int aspectWidth, int aspectHeight, int fromWidth) {
		// Integer arithmetic: an 800-pixel width at 1024 by 768 gives 768 * 800 / 1024 = 600.
		return Mathf.RoundToInt(aspectHeight * fromWidth / aspectWidth);
	}

	public bool IsFullScreen() {
		return Screen.fullScreen;
	}

	public void SetToWindowed() {
		Screen.fullScreen = false;
	}

	public void SetToFullscreen() {
		Screen.fullScreen = true;
	}
}
