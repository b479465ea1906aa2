using System;
using UnityEngine;

/// <summary>
/// Signal LogicEvent.
/// </summary>
public class SignalEvent : BaseLogicEvent
{
	/// <summary>
	/// The string of the signal, may be whatever comparing to the currently existing input
	/// </summary>
	private string _signalString = System.String.Empty;
	
	/// <summary>
	/// The string of the signal, may be whatever comparing to the currently existing input
	/// </summary>
	public string SignalString
	{
		get{ return _signalString;}
		set{ if (value == null) return; _signalString = value;}
	}
	
	public SignalEvent(ArchitectureComponentLogic logic, string signalString) : base(logic)
	{
		//init
		this.SignalString = signalString;
	}
}
