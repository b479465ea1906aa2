/*
 * Turns Unity touch input into click-style events that other code subscribes to. ClickedDown,
 * ClickedHold and ClickedUp follow the press itself. Clicked and DoubleClicked fire only for
 * presses short and close enough to pass IsValidClick. On touch, RightClicked is raised by a
 * two-finger pinch-in. Update runs only the touchscreen path; UpdateMouse holds matching mouse
 * logic, where WaitForDoubleClick holds back a single click so that a second click can turn it
 * into a double click. DownInputInfo and UpInputInfo hold the press and release, or the two pinch
 * start points, that the checks compare.
 */
using UnityEngine;
using System.Collections;

public class InputManager : MonoSingleton<InputManager> 
{
	public delegate void InputEvent();
	
	public event InputEvent ClickedDown;
	public event InputEvent ClickedHold;
	public event InputEvent ClickedUp;	
	
	public event InputEvent Clicked;
	public event InputEvent DoubleClicked;		
	public event InputEvent RightClicked;
	
	/// <summary>
	/// Seconds WaitForDoubleClick waits after a valid mouse click before raising Clicked.
	/// </summary>
	private static float WaitingTimeForDoubleClick 	= 0.2f;
	/// <summary>
	/// IsValidClick limits: press and release at most 0.2 seconds and 150 screen pixels apart.
	/// </summary>
	private static float MaxClickTime 				= 0.2f;
	private static float MaxClickRadius 			= 150.0f;

	/// <summary>
	/// A pinch must shrink the finger gap by more than this many pixels to raise RightClicked.
	/// </summary>
	private static float MinPinchDistance 			= 25.0f;

	private Vector3 _lastScreenPosition 			= Vector3.zero;
	private Vector3 _currentScreenPosition 			= Vector3.zero;

	/// <summary>
	/// True once a pinch has raised RightClicked, and it stays true until fewer than two touches
	/// remain, so one pinch fires once.
	/// </summary>
	public  bool DoubleTouchingBlocked
	{
		get { return _doubleTouchingBlocked; }
		private set { _doubleTouchingBlocked = value; }
	}

	/// <summary>
	/// Gets the last screen position.
	/// </summary>
	/// <value>
	/// The last screen position.
	/// </value>
	public Vector3 LastScreenPosition
	{
		get { return _lastScreenPosition; }
		private set { _lastScreenPosition = value; }
	}
	
	/// <summary>
	/// Gets the current screen position.
	/// </summary>
	/// <value>
	/// The current screen position.
	/// </value>
	public Vector3 CurrentScreenPosition
	{
		get { return _currentScreenPosition; }
		private set { _currentScreenPosition = value; }
	}
	
	/// <summary>
	/// Get the delta drag screen position.
	/// </summary>
	public Vector3 DeltaScreenPosition 
	{
		// Movement since the previous position update, e.g. last (100,100) and current (110,95)
		// give (10,-5).
		get { return CurrentScreenPosition - LastScreenPosition; }
	}
		
	public bool WaitingForDoubleClickOrTap 
	{
		get { return _waitingForDoubleClickOrTap; }
		private set { _waitingForDoubleClickOrTap = value; }
	}
	private bool _waitingForDoubleClickOrTap = false;
	
	private enum MouseCurrentUpdate { None, Left, Right };
	private InputScreenInfo _downInputInfo 			= new InputScreenInfo();
	private InputScreenInfo _upInputInfo 			= new InputScreenInfo();
	/// <summary>
	/// Which mouse button owns the current press, so left and right handling never interleave; None
	/// lets either start one.
	/// </summary>
	private MouseCurrentUpdate _currentMouseUpdate 	= MouseCurrentUpdate.None;
	private bool _startedSingleTap 					= false;
	private bool _doubleTouchingBlocked				= false;

	private InputScreenInfo DownInputInfo
	{
		get { return _downInputInfo; }
		set { _downInputInfo = value; }
	}
	
	private InputScreenInfo UpInputInfo
	{
		get { return _upInputInfo; }
		set { _upInputInfo = value; }
	}

	private MouseCurrentUpdate CurrentMouseUpdate 
	{ 
		get { return _currentMouseUpdate; }
		set { _currentMouseUpdate = value; }
	}
	private bool StartedSingleTap
	{ 
		get { return _startedSingleTap; }
		set { _startedSingleTap = value; }
	}
	
	#region UnityMonoBehaviour Methods
	public override void Start () 
	{	
		base.Start();
		Input.multiTouchEnabled 	= true;
	}
	
	public override void Update () 
	{
		base.Update();
		UpdateTouchscreen();
	}
	#endregion
	
	#region MouseInput
	private void UpdateMouse()
	{
		if(CurrentMouseUpdate == MouseCurrentUpdate.None || CurrentMouseUpdate == MouseCurrentUpdate.Left)
		{		
			if (Input.GetMouseButtonDown (0)) // left click down
			{
				CurrentMouseUpdate = MouseCurrentUpdate.Left;

				InitLastAndCurrentScreenPosition(Input.mousePosition);
				
				DownInputInfo.Set(Input.mousePosition, Time.timeSinceLevelLoad);
				
				if(ClickedDown != null)
				{
					ClickedDown();
				}
				
				if(WaitingForDoubleClickOrTap == true)
				{
					// A second press while waiting cancels the pending Clicked.
					// WaitingForDoubleClickOrTap stays true because the coroutine never reached
					// its reset, and the release branch reads that.
					StopCoroutine("WaitForDoubleClick");					
				}
			}
			else if (Input.GetMouseButton (0)) // left click hold
			{
				UpdateLastAndCurrentScreenPosition(Input.mousePosition);
				
				if(ClickedHold != null)
				{
					ClickedHold();
				}
			}
			else if(Input.GetMouseButtonUp (0)) // left click up
			{
				UpdateLastAndCurrentScreenPosition(Input.mousePosition);
				
				UpInputInfo.Set(Input.mousePosition, Time.timeSinceLevelLoad);
				
				if(ClickedUp != null)
				{
					ClickedUp();
				}
				
				// Release of the second press: DoubleClicked fires only if this press was itself a
				// valid click, and either way the wait ends and the button is freed.
				if(WaitingForDoubleClickOrTap == true)
				{
					if(IsValidClick(DownInputInfo, UpInputInfo)) 
					{
						if( DoubleClicked != null ) { DoubleClicked(); }
					}
					
					WaitingForDoubleClickOrTap = false;
					CurrentMouseUpdate = MouseCurrentUpdate.None;
				}
				else
				{
					if(IsValidClick(DownInputInfo, UpInputInfo))
					{				
						// Started by name so StopCoroutine("WaitForDoubleClick") can cancel it;
						// Clicked comes from the coroutine, not from here.
						StartCoroutine("WaitForDoubleClick");
					}
					else
					{
						// An invalid click frees the button at once; a valid one stays locked
						// until the coroutine ends or a double click resets it.
						CurrentMouseUpdate = MouseCurrentUpdate.None;
					}
				}
			}
		}
		
		// The right button is only tracked while no left press owns the input; it raises
		// RightClicked for a valid click and nothing on press.
		if(CurrentMouseUpdate == MouseCurrentUpdate.None || CurrentMouseUpdate == MouseCurrentUpdate.Right)
		{
			if (Input.GetMouseButtonDown (1)) // right click
			{
				CurrentMouseUpdate = MouseCurrentUpdate.Right;

				InitLastAndCurrentScreenPosition(Input.mousePosition);
				
				DownInputInfo.Set(Input.mousePosition, Time.timeSinceLevelLoad);
			}
			else if(Input.GetMouseButtonUp (1)) // right click up
			{
				UpdateLastAndCurrentScreenPosition(Input.mousePosition);
				
				UpInputInfo.Set(Input.mousePosition, Time.timeSinceLevelLoad);
				
				if(IsValidClick(DownInputInfo, UpInputInfo)) 
				{
					if( RightClicked != null ) { RightClicked(); }
				}

				CurrentMouseUpdate = MouseCurrentUpdate.None;
			}
		}
	}
	#endregion
	
	#region TouchscreenInput
	private void UpdateTouchscreen()
	{
		// Pinch blocking ends as soon as fewer than two fingers are down.
		if(Input.touchCount < 2)
		{
			DoubleTouchingBlocked	= false;
		}

		// determine screen touch events and call appropriate delegates
		if(Input.touchCount == 1)
		{
			Touch touch = Input.GetTouch(0);					

			if(touch.phase == TouchPhase.Began)
			{
				StartedSingleTap = true;
				
				InitLastAndCurrentScreenPosition(touch.position);
				
				DownInputInfo.Set(touch.position, Time.timeSinceLevelLoad);

				if(ClickedDown != null)
				{
					ClickedDown();
				}
			}
			else if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				// Moves and releases are only reported for a touch that began as a single touch,
				// so a finger left over after a pinch raises nothing.
				if(StartedSingleTap == true)
				{
					UpdateLastAndCurrentScreenPosition(touch.position);

					if( ClickedHold != null) { ClickedHold(); }
				}
			}
			else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				if(StartedSingleTap == true)
				{
					UpdateLastAndCurrentScreenPosition(touch.position);
					
					UpInputInfo.Set(touch.position, Time.timeSinceLevelLoad);

					if( ClickedUp != null) { ClickedUp(); }

					// Relies on Unity's tapCount, so touch needs no wait; the first tap's release
					// already raised Clicked if it was valid.
					if(touch.tapCount == 1) // single tap
					{
						if(IsValidClick(DownInputInfo, UpInputInfo)) 
						{
							if( Clicked != null) { Clicked(); } 
						}
					}
					else if(touch.tapCount == 2) // double tap
					{
						if(IsValidClick(DownInputInfo, UpInputInfo))
						{
							if( DoubleClicked != null ) { DoubleClicked(); }
						}
					}
				
					StartedSingleTap = false;
				}
			}
		}
		else if(Input.touchCount == 2)
		{
			// A second finger ends the single-touch press with ClickedUp but no Clicked.
			if(StartedSingleTap == true)
			{
				if( ClickedUp != null) { ClickedUp(); }
				
				StartedSingleTap = false;
			}

			if(DoubleTouchingBlocked == false) 
			{
				Touch touch1 = Input.GetTouch(0);
				Touch touch2 = Input.GetTouch(1);

				// When either finger has just landed, the pinch baseline is reset, with
				// DownInputInfo and UpInputInfo reused for the two fingers' start positions.
				if(touch1.phase == TouchPhase.Began || touch2.phase == TouchPhase.Began)
				{
					// pinch action just started
					DownInputInfo.Set(touch1.position, Time.timeSinceLevelLoad);
					UpInputInfo.Set(touch2.position, Time.timeSinceLevelLoad);
				}
				else if(touch1.phase == TouchPhase.Moved || touch1.phase == TouchPhase.Stationary)
				{
					if(touch2.phase == TouchPhase.Moved || touch2.phase == TouchPhase.Stationary)
					{
						// pinch action is ongoing, let only 2-finger pinch action allow to change the camera zoom

						// decide if this pinch causes a top camera view switch
						float startTouchPositionDistance = Vector3.Distance(DownInputInfo.ScreenPosition, UpInputInfo.ScreenPosition);
						float currentTouchPositionDistance = Vector3.Distance(touch1.position, touch2.position);
						
						// Positive when the fingers move together; e.g. starting 300 pixels apart
						// and now 270 gives 30, above MinPinchDistance, so RightClicked fires and
						// further pinching is blocked.
						float totalDistancePinched = startTouchPositionDistance - currentTouchPositionDistance;
						
						if(totalDistancePinched > MinPinchDistance && RightClicked != null)
						{
							RightClicked();
							DoubleTouchingBlocked = true;
						}
					}
				}
			}
		}
	}
	#endregion

	#region Helper
	/// <summary>
	/// Sets both to the press point so the first DeltaScreenPosition of a press is zero.
	/// </summary>
	private void InitLastAndCurrentScreenPosition(Vector3 position)
	{
		LastScreenPosition 		= position;
		CurrentScreenPosition 	= position;
	}

	private void UpdateLastAndCurrentScreenPosition(Vector3 position)
	{
		// Shifts current into last before storing the new point, so DeltaScreenPosition covers one
		// update's movement.
		LastScreenPosition 		= CurrentScreenPosition;
		CurrentScreenPosition 	= position;
	}

	private bool IsValidClick(InputScreenInfo first, InputScreenInfo second)
	{	
		// Abs makes argument order irrelevant; e.g. press at (100,100) at 1.00 s and release at
		// (200,100) at 1.15 s is valid, but a release at 1.25 s is not.
		float timeDifference = Mathf.Abs(first.Time - second.Time);
		float positionDifference = Vector3.Distance(first.ScreenPosition, second.ScreenPosition);
		
		if(timeDifference > MaxClickTime) 
			return false;
		
		if(positionDifference > MaxClickRadius) 
			return false; 
			
		return true;
	}
	#endregion

	private IEnumerator WaitForDoubleClick()
	{		
		// Set inside the coroutine, so it is only true while a wait is pending or after the
		// coroutine was stopped mid-wait.
		WaitingForDoubleClickOrTap = true;
		yield return new WaitForSeconds(WaitingTimeForDoubleClick);
		WaitingForDoubleClickOrTap = false;

		// With no second press during the wait, the button is freed and the single click is
		// finally reported.
		CurrentMouseUpdate = MouseCurrentUpdate.None;

		if(Clicked != null)
		{
			Clicked();
		}
	}
}
