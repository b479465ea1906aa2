/*
 * Holds one screen position and timestamp, which InputManager fills through Set for presses,
 * releases and pinch start points.
 */
using UnityEngine;

public class InputScreenInfo
{			
	private Vector3 _screenPosition;
	public Vector3 ScreenPosition
	{
		get { return _screenPosition; }
		set { _screenPosition = value; }
	}
	
	private float _time;
	public float Time
	{
		get { return _time; }
		set { _time = value; }
	}
		
	public void Set(Vector3 screenPosition, float time)
	{
		ScreenPosition 	= screenPosition;
		Time 			= time;;
	}
}
