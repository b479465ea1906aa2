/*
 * Carries a text-display request from a logic component, whose ID the base constructor records
 * when the logic is not null. Its setters never store a null text or a negative duration.
 */
using System;
using UnityEngine;

/// <summary>
/// DisplayTextLogicEvent. 
/// </summary>
public class DisplayTextLogicEvent : BaseLogicEvent
{
	private string 	_textToDisplay	= System.String.Empty;
	private bool 	_TextAsKey 		= true;
	private bool	_useDurationAlg = true;
	private float	_displayDuration= 1.0f;
	
	public float DisplayDuration
	{
		get{ return _displayDuration;}
		// Clamps at zero, so -2.5 becomes 0.0 while 3.0 stays 3.0.
		set{ _displayDuration = Mathf.Max(0.0f, value); }
	}
	
	public bool TextAsKey
	{
		get{ return _TextAsKey;}
		set{ _TextAsKey = value;}
	}
	
	public string TextToDisplay
	{
		get{ return _textToDisplay;}
		set{ if (value == null) return; _textToDisplay = value;}
	}
	
	public bool UseDurationAlg
	{
		get{ return _useDurationAlg;}
		set{ _useDurationAlg = value;}
	}
	
	public DisplayTextLogicEvent(ArchitectureComponentLogic logic) : base(logic)
	{		
	}
	
	/// <summary>
	/// Goes through the property setters, so a null textToDisplay keeps the empty default.
	/// </summary>
	public DisplayTextLogicEvent(ArchitectureComponentLogic logic
	                             , string 	textToDisplay
	                             , bool 	textAsKey
	                             , float	displayDuration
	                             , bool		useDurationAlg) : base(logic)
	{	
		//init
		TextToDisplay 		= textToDisplay;
		TextAsKey	 		= textAsKey;
		DisplayDuration		= displayDuration;
		UseDurationAlg 		= useDurationAlg;
	}
}
