/*
 * Counts mouse presses in one-second windows. When a window reaches MaxClicksPerSec, it locks the
 * cursor for CursorReapearTime seconds, plays a sound and shows a particle at the mouse. Counting
 * runs only when the active profile's difficulty is not Casual, which is checked once at Start. It
 * also requires another script to have called ActivateClickManagerFromOutside. Counting stops
 * while the cursor is locked, and WaitForBlock releases the lock and starts a fresh window.
 */
using UnityEngine;
using System.Collections;

public class RapidClickManager : MonoSingleton<RapidClickManager> {
	/// <summary>
	/// Private variables
	/// </summary>
	private bool _rapidClickManagerActiveFromInside = false;
	private bool _rapidClickManagerActiveFromOutside = false;
	private bool _cursorCurrentlyBlocked = false;
	
	private int _mouseClicks = 0;
	private float _elapsedTime = 0f;
	
	/// <summary>
	/// Variables accessed via editor.	
	/// </summary>
	[SerializeField()]
	private string _disableMouseAudioItem = "rapidClickDisable";
	[SerializeField()]
	private string _disableMouseGlobalParticle = "rapidClickDisableParticle";
	/// <summary>
	/// Seconds the cursor stays locked; the public setter clamps negative values to 0.
	/// </summary>
	[SerializeField()]
	private float _cursorReapearTime = 3f;
	/// <summary>
	/// A window with at least this many presses triggers the lock: with 6, six presses within one
	/// second are enough.
	/// </summary>
	[SerializeField()]
	private int _maxClicksPerSec = 6;
	
	/// <summary>
	/// Private members and static functions
	/// </summary>
	
	///<summary>
	///Gets or sets the rapid click manager from out side.
	///</summary>
	///<value>
	///The rapid click manager from out side.
	///</value>
	private bool RapidClickManagerActiveFromOutside {
		get { return _rapidClickManagerActiveFromOutside; }
		set { _rapidClickManagerActiveFromOutside = value; }
	}
	
	///<summary>
	///Gets or sets a value indicating whether this <see cref="RapidClickManager"/> activ from inside.
	///</summary>
	///<value>
	///<c>true</c> if activ from inside; otherwise, <c>false</c>.
	///</value>
	private bool RapidClickManagerActiveFromInside {
		get { return _rapidClickManagerActiveFromInside; }
		set { _rapidClickManagerActiveFromInside = value; }
	}
	
	///<summary>
	///Gets or sets a value indicating whether this <see cref="RapidClickManager"/> cursor currendtly blocked.
	///</summary>
	///<value>
	///<c>true</c> if cursor currendtly blocked; otherwise, <c>false</c>.
	///</value>
	private bool CursorCurrendtlyBlocked {
		get { return _cursorCurrentlyBlocked; }
		set { _cursorCurrentlyBlocked = value; }
	}
	
	///<summary>
	///Gets or sets the mouse clicks.
	///</summary>
	///<value>
	///The mouse clicks.
	///</value>
	private int MouseClicks {
		get { return _mouseClicks; }
		set { _mouseClicks = value; }
	}
	
	///<summary>
	///Gets or sets the elapsed time.
	///</summary>
	///<value>
	///The elapsed time.
	///</value>
	private float ElapsedTime {
		get { return _elapsedTime; }
		set { _elapsedTime = value; }
	}

	/// <summary>
	/// Public Members and functions
	/// </summary>

	/// <summary>
	/// The disable mouse audio item.
	/// </summary>
	public string DisableMouseAudioItem {
		get { return _disableMouseAudioItem; }
		set { _disableMouseAudioItem = value; }
	}

	/// <summary>
	/// The disable mouse particle.
	/// </summary>
	public string DisableMouseGlobalParticle {
		get { return _disableMouseGlobalParticle; }
		set { _disableMouseGlobalParticle = value; }	
	}

	/// <summary>
	/// The cursor reapear time.
	/// </summary>
	public float CursorReapearTime {
		get { return _cursorReapearTime; }
		set { _cursorReapearTime = Mathf.Max(0, value); }
	}

	/// <summary>
	/// The max clicks per sec.
	/// </summary>
	public int MaxClicksPerSec {
		get { return _maxClicksPerSec; }
		set { _maxClicksPerSec = value; }
	}
	
	public override void Start() {
		base.Start();
		// Read once at Start; changing the profile's difficulty later does not change this flag.
		RapidClickManagerActiveFromInside = !(MonoSingleton<ProfileManager>.Instance.ActiveProfile.PlayerDifficulty == ProfileDifficultyEnum.Casual);
	}
	
	public override void Update() {
		base.Update();
		
		if(!RapidClickManagerActiveFromInside) {
			return;
		}
		if(!RapidClickManagerActiveFromOutside) {
			return;
		}
		if(CursorCurrendtlyBlocked) {
			return;
		}
		// Time advances only while all three gates are open, so paused or locked periods do not
		// count toward a window.
		ElapsedTime += Time.deltaTime;
		if(MonoSingleton<GameVisualisationManager>.Instance.GetMousePressedDown()) {
			MouseClicks++;
		}
		// Subtracting 1 instead of resetting keeps the overshoot: a window that ends at 1.02 s
		// leaves 0.02 s already counted in the next one.
		if(ElapsedTime >= 1f) {
			ElapsedTime -= 1f;
			CheckTreshold();
		}
	}

	private void CheckTreshold() {
		if(MouseClicks >= MaxClicksPerSec) {
			// Setting the flag first stops Update from counting or starting another coroutine
			// until WaitForBlock clears it.
			CursorCurrendtlyBlocked = true;
			Screen.lockCursor = true;
			if(!string.IsNullOrEmpty(DisableMouseAudioItem)) {
				AudioManager.PlaySound(DisableMouseAudioItem);
			}
			if(!string.IsNullOrEmpty(DisableMouseGlobalParticle)) {
				MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(DisableMouseGlobalParticle, 
					GlobalParticleManager.MousePositionForGlobalParticle());
			}
			StartCoroutine(WaitForBlock());
		}
		// Clicks are cleared after every window, whether or not the lock fired.
		MouseClicks = 0;
	}

	private IEnumerator WaitForBlock() {
		yield return new WaitForSeconds(CursorReapearTime);
		Screen.lockCursor = false;
		// Elapsed time restarts at zero so the first window after the lock is a full second;
		// MouseClicks was already cleared in CheckTreshold.
		ElapsedTime = 0;
		CursorCurrendtlyBlocked = false;
	}
	
	public void ActivateClickManagerFromOutside() {
		// Repeat calls are ignored, so a window that is already running is not reset.
		if(RapidClickManagerActiveFromOutside) {
			return;
		}
		RapidClickManagerActiveFromOutside = true;
		ElapsedTime = 0;
		MouseClicks = 0;
	}
	
	public void DeActivateClickManagerFromOutside() {
		if(!RapidClickManagerActiveFromOutside) {
			return;
		}
		// The counters are left as they are here; activation resets them.
		RapidClickManagerActiveFromOutside = false;
	}
}
